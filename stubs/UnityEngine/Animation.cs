// Stand-in for Unity's animation: Animator is a parameter store with a current state (no clips run; the host sends animation events); Animation holds named clip states. The host reads Animator.Parameters (name -> bool, float or int; a trigger is a bool).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
    }

    public struct AnimatorStateInfo
    {
        readonly string m_Name;
        readonly float m_NormalizedTime;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            m_Name = name;
            m_NormalizedTime = normalizedTime;
        }

        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }

        public bool IsName(string name)
        {
            return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        string m_State;
        float m_StateStart;

        public IReadOnlyDictionary<string, object> Parameters
        {
            get { return m_Parameters; }
        }

        void Set(string name, object value)
        {
            m_Parameters[name] = value;
        }

        object Get(string name)
        {
            return m_Parameters.TryGetValue(name, out object value) ? value : null;
        }

        public void SetBool(string name, bool value)
        {
            Set(name, value);
        }

        public bool GetBool(string name)
        {
            return Get(name) is bool b && b;
        }

        public void SetFloat(string name, float value)
        {
            Set(name, value);
        }

        public float GetFloat(string name)
        {
            return Get(name) is float f ? f : 0f;
        }

        public void SetInteger(string name, int value)
        {
            Set(name, value);
        }

        public int GetInteger(string name)
        {
            return Get(name) is int i ? i : 0;
        }

        public void SetTrigger(string name)
        {
            // The trigger stays true until something sets it again here, while Unity resets a
            // trigger once a transition consumes it.
            Set(name, true);
        }

        public void Play(string stateName)
        {
            m_State = stateName;
            m_StateStart = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // normalizedTime here is the seconds since Play, not Unity's fraction of the state's
            // length where 1 means one full pass; before any Play it is 0 and IsName matches no
            // name.
            return new AnimatorStateInfo(m_State, m_State == null ? 0f : Time.time - m_StateStart);
        }
    }

    public sealed class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; }
        public string name { get; }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_States = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState(clip, newName));
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.ToArray().GetEnumerator();
        }
    }
}
