// Stand-in for UnityEngine's MonoBehaviour (engine not available here): the script base class; its Awake/Start/
// Update/... are found by name (Lifecycle), coroutines and Invoke run on the simulated clock (Scheduler).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state, kept by Lifecycle.
        internal bool engineAwoken;
        internal bool engineOn;      // OnEnable called and OnDisable not yet
        internal bool engineStarted;
        internal bool engineRegistered;

        /// <summary>
        /// Only stored in this stub and never read, unlike Unity, where setting it to false skips
        /// the GUI layout pass for OnGUI.
        /// </summary>
        public bool useGUILayout { get; set; } = true;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scheduler.Start(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Lifecycle.FindMessage(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = Scheduler.Start(this, routine);
            if (c != null)
                c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Scheduler.Stop(this, c => c.Root == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Scheduler.Stop(this, c => c == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Scheduler.Stop(this, c => c.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Scheduler.Stop(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            Scheduler.Invoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Scheduler.Invoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Scheduler.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Scheduler.CancelInvoke(this, methodName);
        }

        public bool IsInvoking()
        {
            return Scheduler.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Scheduler.IsInvoking(this, methodName);
        }
    }
}
