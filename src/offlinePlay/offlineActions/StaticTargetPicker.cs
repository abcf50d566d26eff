/*
 * Target picker with a fixed list: it sends no request and ignores the selection response,
 * returning the targets given at construction, so the wrapped action runs once per given target.
 */
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.localization;
using solnerex.core.match.selection.messages.outgoing;

namespace offlinePlay.offlineActions
{
    public class StaticTargetPicker<T> : OfflineTargetPicker<T>
    {
        private IEnumerable<T> targets;
        
        public StaticTargetPicker(IEnumerable<T> targets)
        {
            this.targets = targets;
        }

        protected override IEnumerable<T> ParseResponse(object response)
        {
            return targets;
        }

        protected override IEnumerable<OfflineAction> pickTargets()
        {
            yield break;
        }
    }
}
