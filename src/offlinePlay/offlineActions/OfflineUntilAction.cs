/*
 * Runs an action now and schedules its undo to run once when the given event fires, so the effect
 * lasts until that event.
 */
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using offlinePlay.offlinePlay.offlineActions.actionDecorators;

namespace offlinePlay.offlineActions
{
    public class OfflineUntilAction : OfflineAction
    {
        private OfflineEvent evt;
        private OfflineAction action;

        public OfflineUntilAction(OfflineEvent evt, OfflineAction action)
        {
            this.evt = evt;
            this.action = action;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            yield return action;
            // The undo is built with this action's context, not the wrapped action's.
            yield return action.Undo(context).WhenOnce(evt);
        }
    }
}
