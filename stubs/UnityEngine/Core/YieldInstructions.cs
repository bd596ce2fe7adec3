// Stand-in for UnityEngine's yield instructions and Coroutine (engine not available here): values a coroutine
// yields to say what it waits for; Scheduler reads them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator Root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string methodName;
        internal bool done;
        internal Scheduler.Wait wait;
        internal int frame;
        internal double until;
        internal Coroutine waitFor;
        internal WWW download;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            Root = routine;
            stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
