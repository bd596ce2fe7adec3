// Stand-in for UnityEngine.Events (engine not available here): UnityAction delegates and UnityEvent with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Holds the listeners of one event; Invoke calls a snapshot so listeners may add or remove listeners.
    // Listeners added at run time are not copied when an object is cloned (as in Unity).
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized, NotCopied]
        private List<Delegate> listeners;

        private List<Delegate> Listeners
        {
            get
            {
                if (listeners == null)
                {
                    listeners = new List<Delegate>();
                }
                return listeners;
            }
        }

        protected void AddDelegate(Delegate call)
        {
            if (call != null)
            {
                Listeners.Add(call);
            }
        }

        protected void RemoveDelegate(Delegate call)
        {
            if (call != null)
            {
                Listeners.Remove(call);
            }
        }

        protected Delegate[] Snapshot()
        {
            return listeners == null ? new Delegate[0] : listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            if (listeners != null)
            {
                listeners.Clear();
            }
        }

        public override string ToString()
        {
            return GetType().Name + " (" + (listeners == null ? 0 : listeners.Count) + " listeners)";
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveDelegate(call);
        }

        /// <summary>
        /// Listeners set in the inspector are never called here, unlike Unity, which invokes
        /// persistent listeners along with runtime ones.
        /// </summary>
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
        public void AddListener(UnityAction<T0> call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveDelegate(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }
}
