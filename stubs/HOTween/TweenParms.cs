// Stand-in for the HOTween tween library: the parameter builders, enums and callback delegate.
using System.Collections.Generic;

namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween
{
    using Holoville.HOTween.Core;

    public enum EaseType
    {
        Linear,
        EaseInSine,
        EaseOutSine,
        EaseOutQuad,
        EaseInOutQuad,
        EaseOutCubic,
        EaseInQuint,
        EaseOutQuint,
        EaseOutExpo,
        EaseInBack,
        EaseOutBack,
        EaseInOutBack,
        EaseOutBounce
    }

    public enum LoopType
    {
        Yoyo,
        Incremental
    }

    public enum UpdateType
    {
        TimeScaleIndependentUpdate
    }

    public class TweenParms
    {
        /// <summary>
        /// Only Yoyo and Incremental exist here; HOTween's LoopType also has Restart, so loops that
        /// restart from the beginning cannot be asked for.
        /// </summary>
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float delay;
        internal bool autoKill = true;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Yoyo;
        internal TweenDelegate.TweenCallback onComplete;
        internal TweenDelegate.TweenCallback onUpdate;

        public TweenParms Prop(string p_propName, object p_endVal)
        {
            props.Add(new KeyValuePair<string, object>(p_propName, p_endVal));
            return this;
        }

        public TweenParms Ease(EaseType p_easeType)
        {
            ease = p_easeType;
            return this;
        }

        public TweenParms Delay(float p_delay)
        {
            delay = p_delay;
            return this;
        }

        public TweenParms AutoKill(bool p_active)
        {
            autoKill = p_active;
            return this;
        }

        public TweenParms Loops(int p_loops, LoopType p_loopType)
        {
            loops = p_loops;
            loopType = p_loopType;
            return this;
        }

        /// <summary>
        /// The argument is ignored and nothing is stored in this stub, whereas HOTween's TweenParms
        /// records the update type and the tween runs on that update loop.
        /// </summary>
        public TweenParms UpdateType(UpdateType p_updateType)
        {
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback p_function)
        {
            onComplete = p_function;
            return this;
        }

        public TweenParms OnUpdate(TweenDelegate.TweenCallback p_function)
        {
            onUpdate = p_function;
            return this;
        }
    }

    public class SequenceParms
    {
        internal int loops = 1;
        internal LoopType loopType = LoopType.Yoyo;
        internal TweenDelegate.TweenCallback onComplete;

        public SequenceParms Loops(int p_loops, LoopType p_loopType)
        {
            loops = p_loops;
            loopType = p_loopType;
            return this;
        }

        public SequenceParms OnComplete(TweenDelegate.TweenCallback p_function)
        {
            onComplete = p_function;
            return this;
        }
    }
}
