// Stand-in for the game engine's Coroutine handle: a stack of enumerators stepped by the frame
// loop. Yielding it from another coroutine waits until it has finished.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal float resumeAt;
        internal int steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal bool finished { get; private set; }

        internal void Stop()
        {
            finished = true;
            stack.Clear();
        }

        /// <summary>
        /// Steps until the routine waits on something that is not yet done, or ends. A nested
        /// enumerator is run at once in the same frame, as the engine does.
        /// </summary>
        internal void Step()
        {
            steppedFrame = Time.frameCount;
            while (!finished)
            {
                if (!ready())
                    return;
                waitingOn = null;
                if (stack.Count == 0)
                {
                    finished = true;
                    return;
                }
                var top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                // Stopped from inside its own step (its object destroyed or disabled).
                if (finished)
                    return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                        finished = true;
                    continue;
                }
                var yielded = top.Current;
                if (yielded is IEnumerator nested && !(yielded is CustomYieldInstruction))
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = yielded;
                if (yielded is WaitForSeconds wait)
                    resumeAt = Time.time + wait.seconds;
                else if (yielded is WaitForSecondsRealtime realtime)
                    resumeAt = Time.unscaledTime + realtime.seconds;
                return;
            }
        }

        private bool ready()
        {
            switch (waitingOn)
            {
                case null:
                    return true;
                case WaitForSeconds _:
                    return Time.time >= resumeAt;
                case WaitForSecondsRealtime _:
                    return Time.unscaledTime >= resumeAt;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                case Coroutine other:
                    return other.finished;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    // null, WaitForEndOfFrame and anything else resume on the next frame.
                    return true;
            }
        }
    }
}
