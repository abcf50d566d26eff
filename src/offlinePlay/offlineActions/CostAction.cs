/*
 * Defines costs, which are actions that can report beforehand whether they are payable, and a
 * composite that bundles several costs into one.
 */
using solnerex.core.match;
using solnerex.core.match.selection;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using solnerex.core.match.messages;
using solnerex.core.match.selection.messages;
using offlinePlay.offlineContext;

namespace offlinePlay.offlineActions
{
    public abstract class CostAction : OfflineAction
    {
        abstract public bool CanBePaid(OfflineContext context);

        /// <summary>
        /// Repeated chaining nests composites: a.Then(b).Then(c) gives a composite whose children
        /// are the composite of a and b, then c.
        /// </summary>
        public CostAction Then(CostAction next)
        {
            return new CompositeCostAction(this, next);
        }
    }

    public class CompositeCostAction : CostAction
    {
        private CostAction[] children;

        public CompositeCostAction(params CostAction[] children)
        {
            this.children = children;

        }

        public override bool CanBePaid(OfflineContext context)
        {
            // All is true on an empty array, so a composite with no children is always payable.
            return children.All(_ => _.CanBePaid(context));
        }

        public override IEnumerable<OfflineAction> execute()
        {
            foreach (var child in children)
            {
                // Each child is yielded as a sub-action, in array order.
                yield return child;
            }
        }
    }
}
