// Stand-in for the Unity engine's coroutine and Invoke scheduler (engine not available here): coroutines resume on
// the simulated clock (null, WaitForSeconds, WaitForEndOfFrame, nested IEnumerator, Coroutine, WWW), Invoke by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every started coroutine in one shared list and every pending Invoke in another. Start
    /// steps a coroutine at once. RunDue and RunEndOfFrame later resume the ones whose wait has
    /// ended, and Reset finishes them all. A yielded IEnumerator is pushed onto the coroutine's own
    /// stack and runs to its end before its parent moves on.
    /// </summary>
    internal static class Scheduler
    {
        internal enum Wait
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Routine,
            Download
        }

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            running.Add(c);
            Step(c);
            return c;
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    Finish(c);
                    return;
                }
                if (c.done)
                    return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        Finish(c);
                        // Coroutines waiting for this one go on at once, as in Unity.
                        foreach (Coroutine waiter in running.Where(x => x.wait == Wait.Routine && x.waitFor == c).ToArray())
                            Step(waiter);
                    }
                    continue;
                }
                object y = top.Current;
                c.frame = Clock.frameCount;
                if (y is WaitForSeconds ws)
                {
                    c.wait = Wait.Seconds;
                    c.until = Clock.time + ws.seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    c.wait = Wait.EndOfFrame;
                    return;
                }
                if (y is Coroutine other)
                {
                    if (other.done)
                        continue;
                    c.wait = Wait.Routine;
                    c.waitFor = other;
                    return;
                }
                if (y is WWW www)
                {
                    if (www.isDone)
                        continue;
                    c.wait = Wait.Download;
                    c.download = www;
                    return;
                }
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                // In Unity, WaitForFixedUpdate resumes after the next physics step, which may come
                // several times in one frame or not at all. Here it only waits for the next frame.
                c.wait = Wait.NextFrame;   // null, WaitForFixedUpdate and anything else: next frame
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            c.stack.Clear();
            running.Remove(c);
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case Wait.NextFrame:
                    return Clock.frameCount > c.frame;
                case Wait.Seconds:
                    return Clock.Reached(c.until);
                case Wait.Routine:
                    return c.waitFor.done;
                case Wait.Download:
                    return c.download.isDone;
                default:
                    return false;
            }
        }

        // Frame phase after Update: coroutines whose wait is over, then Invoke calls that are due.
        internal static void RunDue()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && Ready(c))
                    Step(c);
            }
            foreach (Invocation inv in invocations.ToArray())
            {
                if (!invocations.Contains(inv) || !Clock.Reached(inv.due))
                    continue;
                if (inv.repeat < 0f)
                    invocations.Remove(inv);
                else
                    inv.due = Math.Max(inv.due + inv.repeat, Clock.time + (inv.repeat > 0f ? 0 : 1e-4));
                MethodInfo m = Lifecycle.FindMethod(inv.owner.GetType(), inv.method);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else
                    Lifecycle.Call(inv.owner, m, null);
            }
        }

        internal static void RunEndOfFrame()
        {
            foreach (Coroutine c in running.Where(x => x.wait == Wait.EndOfFrame && x.frame <= Clock.frameCount).ToArray())
            {
                if (!c.done)
                    Step(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in running.Where(x => x.owner == (object)owner && which(x)).ToArray())
                Finish(c);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, due = Clock.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invocations.Any(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static void Reset()
        {
            foreach (Coroutine c in running.ToArray())
                Finish(c);
            invocations.Clear();
        }
    }
}
