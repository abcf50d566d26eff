/*
 * Runs an action only when its cost is payable, and pays the cost only if the action then reports
 * success. When the cost cannot be paid, nothing is yielded at all.
 */
using solnerex.core.match;
using solnerex.core.match.selection;
using System.Collections.Generic;
using System.Linq.Expressions;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;


namespace offlinePlay.offlineActions
{
    public class CostedAction : CostAction
    {
        private OfflineAction action;
        private CostAction cost;

        public CostedAction(OfflineAction action, CostAction cost)
        {
            this.action = action;
            this.cost = cost;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            if(cost.CanBePaid(context))
            {
                yield return action;
                // Succeeded is read after resuming from the yield, so it reflects the action's run
                // once the caller has executed it.
                if(action.Succeeded)
                {
                    yield return cost;
                }
            }

        }

        public override bool CanBePaid(OfflineContext context)
        {
            return cost.CanBePaid(context);
        }
    }
    
}
