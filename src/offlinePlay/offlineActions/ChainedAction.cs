/*
 * Runs a list of child actions in order as one action. Execute hands each child this chain's
 * context before yielding it, and undo yields each child's undo in reverse, so later steps are
 * reverted first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using solnerex.core;
using solnerex.core.session;

namespace offlinePlay.offlineActions
{
    public class ChainedAction : OfflineAction
    {
        private IEnumerable<OfflineAction> actions;

        public ChainedAction(params OfflineAction[] actions)
        {
            this.actions = actions;
        }

        public ChainedAction(IEnumerable<OfflineAction> actions)
        {
            this.actions = actions;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            foreach (OfflineAction action in actions)
            {
                // WithContext replaces whatever context the child had with one built from this
                // chain's, and throws ArgumentException if this chain has no context yet.
                yield return action.WithContext(context);
            }
        }

        protected override IEnumerable<OfflineAction> undo(offlineContext.OfflineContext context)
        {
            foreach (OfflineAction action in actions.Reverse())
            {
                yield return action.Undo(context);
            }
        }
    }
}
