// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent with 0 to 2 arguments.
// Listeners added at run time are called in the order added; an event has no inspector (persistent) listeners
// in this stand-in, and run-time listeners are not copied by Instantiate, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> m_Listeners;

        private List<Delegate> Listeners => m_Listeners ?? (m_Listeners = new List<Delegate>());

        internal void Add(Delegate listener)
        {
            if (listener != null)
            {
                Listeners.Add(listener);
            }
        }

        internal void Remove(Delegate listener)
        {
            if (listener == null)
            {
                return;
            }
            Listeners.RemoveAll(d => d.Equals(listener));
        }

        internal Delegate[] Snapshot()
        {
            return m_Listeners == null ? Array.Empty<Delegate>() : m_Listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            m_Listeners?.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);

        public void Invoke()
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction)d)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction<T0, T1>)d)(arg0, arg1);
            }
        }
    }
}
