// Stand-in for Unity's events: a UnityEvent calls its listeners in order, each through Engine.Guard so an exception is logged and the rest still run.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        List<Delegate> m_Calls = new List<Delegate>();

        internal List<Delegate> Calls
        {
            get { return m_Calls; }
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            Calls.Add(call);
        }

        public void Invoke()
        {
            foreach (Delegate d in Calls.ToArray())
            {
                UnityAction call = (UnityAction)d;
                Engine.Guard(() => call());
            }
        }
    }
}
