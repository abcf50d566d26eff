/*
 * Wraps a lambda as an OfflineAction, so that ad hoc logic runs against the action's context when
 * the action executes.
 */
using solnerex.core.match;
using solnerex.core.match.selection;
using System.Collections.Generic;
using System.Linq.Expressions;
using System;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;

namespace offlinePlay.offlineActions
{
    public class AnonymousAction : OfflineAction
    {
        Func<OfflineContext, IEnumerable<OfflineAction>> action;
        public AnonymousAction(Func<OfflineContext, IEnumerable<OfflineAction>> action)
        {
            this.action = action;
        }

        /// <summary>
        /// Adapts a void callback to the same delegate shape as the other constructor: after the
        /// callback runs, a NoopAction is returned as the result.
        /// </summary>
        public AnonymousAction(Action<OfflineContext> action)
        {
            this.action = context =>
            {
                action(context);
                return new NoopAction();
            };
        }

        public override IEnumerable<OfflineAction> execute()
        {
            // AsAction returns a result that is already an OfflineAction unchanged and wraps any
            // other sequence in a ChainedAction.
            return action(this.context).AsAction();
        }
    }
}
