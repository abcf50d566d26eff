/*
 * Gives an action whose execution yields no further actions, for places that need an action but
 * should change nothing.
 */
using solnerex.core.match;
using solnerex.core.match.selection;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace offlinePlay.offlineActions
{
    /// <summary>
    /// An "action" that does nothing.
    /// </summary>
    public class NoopAction : OfflineAction
    {
        public NoopAction()
        {
        }

        public override IEnumerable<OfflineAction> execute()
        {
            // Ends at once, so the sequence is empty.
            yield break;
        }
    }
}
