/*
 * Holds target responses in their given order and hands them out one at a time, each cast to the
 * type the caller expects.
 */
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.localization;
using solnerex.core.match.selection.messages.outgoing;

namespace offlinePlay.offlineContext
{
    public class TargetResponseQueue
    {
        private Queue<TargetResponse> queue;

        public TargetResponseQueue(IEnumerable<TargetResponse> responses)
        {
            queue = new Queue<TargetResponse>(responses);
        }
        
        
        public bool HasNext()
        {
            return !queue.IsEmpty();
        }

        /// <summary>
        /// Takes the oldest remaining response as the type the caller expects.
        /// </summary>
        public T Dequeue<T>() where T : TargetResponse
        {
            // A response of another type makes the cast throw InvalidCastException, and an empty
            // queue throws InvalidOperationException, so check HasNext first.
            return (T)queue.Dequeue();
        }
    }
}
