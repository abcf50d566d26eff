/*
 * Sets one attribute on the context's target locally. It then yields a send of an
 * AttributeModified message with the target's ID and the attribute built from the new value, so
 * the client sees the change.
 */
using System.Collections.Generic;
using solnerex.core.attributes;
using solnerex.core.attributes.messages;

namespace offlinePlay.offlineActions
{
    public class ChangeAttribute<T> : OfflineAction
    {
        private AttributeDefinition<T> attribute;
        private T value;
        public ChangeAttribute(AttributeDefinition<T> attribute, T value)
        {
            this.attribute = attribute;
            this.value = value;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            context.Target.AddAttribute(attribute, value);
            yield return OfflineActionDecorators.Send(new AttributeModified
                {
                    EntityID = context.Target.EntityID,
                    Attribute = attribute.Factory(value),
                });
        }
    }
}
