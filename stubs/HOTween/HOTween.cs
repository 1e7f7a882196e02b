// Stand-in for the HOTween tween library: tweens and sequences driven by the engine's frame step.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
    public interface IHOTweenComponent
    {
    }

    public abstract class ABSTweenComponent : IHOTweenComponent
    {
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Yoyo;
        internal bool autoKill = true;
        internal TweenDelegate.TweenCallback onComplete;
        internal TweenDelegate.TweenCallback onUpdate;
        internal Sequence owner;
        internal bool killed;
        internal bool started;
        internal bool complete;
        internal float time;

        internal float Total
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        internal float FullDuration
        {
            get { return delay + duration * Math.Max(loops, 1); }
        }

        public void Play()
        {
            if (killed || complete || owner != null)
            {
                return;
            }
            HOTween.Run(this);
        }

        internal virtual bool TargetGone()
        {
            return false;
        }

        internal virtual void OnStart()
        {
        }

        internal abstract void Render(int loop, float local);

        internal abstract int KillTarget(object target);

        internal void GoTo(float t)
        {
            float prevU = time - delay;
            time = t;
            float u = t - delay;
            if (killed)
            {
                return;
            }
            if (TargetGone())
            {
                killed = true;
                return;
            }
            float total = Total;
            if (!started)
            {
                if (u < 0f)
                {
                    return;
                }
                started = true;
                OnStart();
            }
            else if ((u < 0f && prevU < 0f) || (complete && u >= total && prevU >= total))
            {
                return;
            }
            float uc = Math.Min(Math.Max(u, 0f), total);
            int loop;
            float local;
            if (duration <= 0f)
            {
                loop = Math.Max(loops, 1) - 1;
                local = 0f;
            }
            else
            {
                loop = (int)Math.Floor(uc / duration);
                if (loops >= 0 && loop >= loops)
                {
                    loop = loops - 1;
                }
                local = uc - loop * duration;
            }
            Render(loop, local);
            HOTween.Call(onUpdate);
            if (u >= total)
            {
                if (!complete)
                {
                    complete = true;
                    HOTween.Call(onComplete);
                }
            }
            else
            {
                complete = false;
            }
        }

        internal void Rewind()
        {
            time = 0f;
            complete = false;
        }
    }

    public class Tweener : ABSTweenComponent
    {
        private sealed class Prop
        {
            public MemberInfo member;
            public Type type;
            public object endValue;
            public float[] start;
            public float[] end;
        }

        private readonly object target;
        private readonly EaseType ease;
        private readonly List<Prop> props = new List<Prop>();

        internal Tweener(object p_target, float p_duration, TweenParms p_parms)
        {
            target = p_target;
            duration = p_duration;
            ease = p_parms.ease;
            delay = p_parms.delay;
            autoKill = p_parms.autoKill;
            loops = p_parms.loops == 0 ? 1 : p_parms.loops;
            loopType = p_parms.loopType;
            onComplete = p_parms.onComplete;
            onUpdate = p_parms.onUpdate;
            if (p_target == null)
            {
                return;
            }
            foreach (KeyValuePair<string, object> pair in p_parms.props)
            {
                MemberInfo member = FindMember(p_target.GetType(), pair.Key);
                Type type = member is FieldInfo ? ((FieldInfo)member).FieldType : member is PropertyInfo ? ((PropertyInfo)member).PropertyType : null;
                if (type == null || !Tweenable(type))
                {
                    Debug.LogWarning("HOTween: " + p_target.GetType().Name + " has no tweenable field or property named " + pair.Key);
                    continue;
                }
                props.Add(new Prop { member = member, type = type, endValue = pair.Value });
            }
        }

        internal override int KillTarget(object p_target)
        {
            if (killed || !ReferenceEquals(target, p_target))
            {
                return 0;
            }
            killed = true;
            return 1;
        }

        internal override bool TargetGone()
        {
            if (target == null)
            {
                return true;
            }
            UnityEngine.Object unityObject = target as UnityEngine.Object;
            return (object)unityObject != null && unityObject == null;
        }

        internal override void OnStart()
        {
            foreach (Prop prop in props)
            {
                prop.start = ToFloats(GetValue(prop.member));
                float[] end = ToFloats(prop.endValue) ?? prop.start;
                prop.end = new float[prop.start.Length];
                for (int i = 0; i < prop.end.Length; i++)
                {
                    prop.end[i] = i < end.Length ? end[i] : 0f;
                }
            }
        }

        internal override void Render(int loop, float local)
        {
            bool backward = loopType == LoopType.Yoyo && loop % 2 == 1;
            float fraction = duration > 0f ? local / duration : 1f;
            float eased = Ease(ease, backward ? 1f - fraction : fraction);
            float offset = loopType == LoopType.Incremental ? loop : 0f;
            foreach (Prop prop in props)
            {
                float[] values = new float[prop.start.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = prop.start[i] + (prop.end[i] - prop.start[i]) * (eased + offset);
                }
                SetValue(prop.member, FromFloats(prop.type, values));
            }
        }

        private object GetValue(MemberInfo member)
        {
            FieldInfo field = member as FieldInfo;
            return field != null ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target, null);
        }

        private void SetValue(MemberInfo member, object value)
        {
            FieldInfo field = member as FieldInfo;
            if (field != null)
            {
                field.SetValue(target, value);
            }
            else
            {
                ((PropertyInfo)member).SetValue(target, value, null);
            }
        }

        private static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo property = t.GetProperty(name, flags);
                if (property != null && property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    return property;
                }
                FieldInfo field = t.GetField(name, flags);
                if (field != null)
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// Only float, int, Vector2, Vector3 and Color are tweened in this stub, and any other
        /// member is logged and skipped. HOTween also tweens Quaternion, Vector4, Rect and string
        /// values through its plugins.
        /// </summary>
        private static bool Tweenable(Type type)
        {
            return type == typeof(float) || type == typeof(int) || type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color);
        }

        private static float[] ToFloats(object value)
        {
            if (value is Vector2)
            {
                Vector2 v = (Vector2)value;
                return new[] { v.x, v.y };
            }
            if (value is Vector3)
            {
                Vector3 v = (Vector3)value;
                return new[] { v.x, v.y, v.z };
            }
            if (value is Color)
            {
                Color c = (Color)value;
                return new[] { c.r, c.g, c.b, c.a };
            }
            if (value is IConvertible)
            {
                return new[] { Convert.ToSingle(value) };
            }
            return null;
        }

        private static object FromFloats(Type type, float[] v)
        {
            if (type == typeof(int))
            {
                return (int)Math.Round(v[0]);
            }
            if (type == typeof(Vector2))
            {
                return new Vector2(v[0], v[1]);
            }
            if (type == typeof(Vector3))
            {
                return new Vector3(v[0], v[1], v[2]);
            }
            if (type == typeof(Color))
            {
                return new Color(v[0], v[1], v[2], v[3]);
            }
            return v[0];
        }

        internal static float Ease(EaseType type, float t)
        {
            const float s = 1.70158f;
            const float s2 = s * 1.525f;
            switch (type)
            {
                case EaseType.Linear:
                    return t;
                case EaseType.EaseInSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case EaseType.EaseOutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case EaseType.EaseOutQuad:
                    return 1f - (1f - t) * (1f - t);
                case EaseType.EaseInOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case EaseType.EaseOutCubic:
                    return 1f - (float)Math.Pow(1f - t, 3);
                case EaseType.EaseInQuint:
                    return (float)Math.Pow(t, 5);
                case EaseType.EaseOutQuint:
                    return 1f - (float)Math.Pow(1f - t, 5);
                case EaseType.EaseOutExpo:
                    return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case EaseType.EaseInBack:
                    return t * t * ((s + 1f) * t - s);
                case EaseType.EaseOutBack:
                {
                    float u = t - 1f;
                    return u * u * ((s + 1f) * u + s) + 1f;
                }
                case EaseType.EaseInOutBack:
                {
                    float u = 2f * t;
                    if (u < 1f)
                    {
                        return 0.5f * u * u * ((s2 + 1f) * u - s2);
                    }
                    u -= 2f;
                    return 0.5f * (u * u * ((s2 + 1f) * u + s2) + 2f);
                }
                case EaseType.EaseOutBounce:
                {
                    const float n = 7.5625f;
                    const float d = 2.75f;
                    if (t < 1f / d)
                    {
                        return n * t * t;
                    }
                    if (t < 2f / d)
                    {
                        t -= 1.5f / d;
                        return n * t * t + 0.75f;
                    }
                    if (t < 2.5f / d)
                    {
                        t -= 2.25f / d;
                        return n * t * t + 0.9375f;
                    }
                    t -= 2.625f / d;
                    return n * t * t + 0.984375f;
                }
            }
            // An ease type without a case here runs linear in this stub, while HOTween applies its
            // own curve to each of its ease types.
            return t;
        }
    }

    public class Sequence : ABSTweenComponent
    {
        private sealed class Member
        {
            public float start;
            public ABSTweenComponent component;
        }

        private readonly List<Member> members = new List<Member>();
        private int lastLoop;

        public Sequence(SequenceParms p_parms)
        {
            HOTween.Init();
            loops = p_parms.loops == 0 ? 1 : p_parms.loops;
            loopType = p_parms.loopType;
            onComplete = p_parms.onComplete;
        }

        public float Append(IHOTweenComponent p_twMember)
        {
            return Insert(duration, p_twMember);
        }

        public float Insert(float p_time, IHOTweenComponent p_twMember)
        {
            ABSTweenComponent component = p_twMember as ABSTweenComponent;
            if (component == null || component == this)
            {
                return duration;
            }
            HOTween.Release(component);
            component.owner = this;
            members.Add(new Member { start = p_time, component = component });
            duration = Math.Max(duration, p_time + component.FullDuration);
            return duration;
        }

        internal override int KillTarget(object target)
        {
            int count = 0;
            foreach (Member member in members)
            {
                count += member.component.KillTarget(target);
            }
            return count;
        }

        internal override void Render(int loop, float local)
        {
            while (lastLoop < loop)
            {
                bool wasBackward = loopType == LoopType.Yoyo && lastLoop % 2 == 1;
                foreach (Member member in members)
                {
                    member.component.GoTo((wasBackward ? 0f : duration) - member.start);
                    if (loopType != LoopType.Yoyo)
                    {
                        member.component.Rewind();
                    }
                }
                lastLoop++;
            }
            bool backward = loopType == LoopType.Yoyo && loop % 2 == 1;
            float at = backward ? duration - local : local;
            foreach (Member member in members.ToArray())
            {
                member.component.GoTo(at - member.start);
            }
        }
    }

    public class HOTween
    {
        private static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();

        static HOTween()
        {
            Engine.OnFrame += Update;
            Engine.OnReset += Reset;
        }

        internal static void Init()
        {
        }

        public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
        {
            Tweener tweener = new Tweener(p_target, p_duration, p_parms ?? new TweenParms());
            running.Add(tweener);
            return tweener;
        }

        public static int Kill(object p_target)
        {
            int count = 0;
            foreach (ABSTweenComponent component in running)
            {
                count += component.KillTarget(p_target);
            }
            running.RemoveAll(c => c.killed);
            return count;
        }

        internal static void Run(ABSTweenComponent component)
        {
            if (!running.Contains(component))
            {
                running.Add(component);
            }
        }

        internal static void Release(ABSTweenComponent component)
        {
            running.Remove(component);
        }

        internal static void Call(TweenDelegate.TweenCallback callback)
        {
            if (callback != null)
            {
                Engine.Guard(() => callback());
            }
        }

        private static void Update()
        {
            float dt = Time.deltaTime;
            foreach (ABSTweenComponent component in running.ToArray())
            {
                if (component.killed || component.owner != null || !running.Contains(component))
                {
                    continue;
                }
                component.GoTo(component.time + dt);
                if (component.complete && component.autoKill)
                {
                    component.killed = true;
                }
            }
            running.RemoveAll(c => c.killed || c.owner != null);
        }

        private static void Reset()
        {
            foreach (ABSTweenComponent component in running)
            {
                component.killed = true;
            }
            running.Clear();
        }
    }
}
