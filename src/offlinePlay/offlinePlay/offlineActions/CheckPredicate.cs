/*
 * A cost that only checks a condition. It is payable when the predicate holds for the context, and
 * paying it does nothing, since execute yields no sub-actions. Wrapped in a CostedAction, it gates
 * an action on that condition.
 */
using System;
using System.Collections.Generic;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.match.messages;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using solnerex.core.attributes;

namespace offlinePlay.offlinePlay.offlineActions
{
    public class CheckPredicate : CostAction
    {
        private Func<OfflineContext, bool> predicate;

        public CheckPredicate(Func<OfflineContext, bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool CanBePaid(OfflineContext context)
        {
            return predicate(context);
        }

        public override IEnumerable<OfflineAction> execute()
        {
            yield break;
        }
    }
}
