/*
 * Changes an integer attribute on the context's target by a fixed delta, by yielding a
 * ChangeAttribute that carries the new value.
 */
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.match.messages;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using solnerex.core.attributes;
using System.Collections.Generic;

namespace offlinePlay.offlinePlay.offlineActions
{
    public class ModifyAttribute : OfflineAction
    {
        AttributeDefinition<int?> attribute;
        int delta;

        public ModifyAttribute(AttributeDefinition<int?> attribute, int delta)
        {
            this.attribute = attribute;
            this.delta = delta;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            // 0 is passed as the fallback value, so a delta of 3 turns a value of 5 into 8.
            yield return new ChangeAttribute<int?>(attribute, context.Target.GetAttributeValue(attribute, 0) + delta);
        }
    }

}
