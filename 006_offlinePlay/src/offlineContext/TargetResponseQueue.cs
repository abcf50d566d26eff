using System.Collections.Generic;
using solnerex.core;
using solnerex.core.localization;
using solnerex.core.match.selection.incoming;
using solnerex.core.match.selection.messages.outgoing;
using offlinePlayTest.offlineActions;

namespace offlinePlay.offlineContext
{
    /// <summary>
    /// Holds target responses in arrival order for first-in, first-out consumption.
    /// </summary>
    public class TargetResponseQueue
    {
        private Queue<TargetResponse> queue;

        public TargetResponseQueue(IEnumerable<TargetResponse> responses)
        {
            queue = new Queue<TargetResponse>(responses);
        }
        
        
        public bool HasNext()
        {
            // True while at least one response remains.
            return !queue.IsEmpty();
        }
    }
}
