/*
 * A filter that passes when the target's attribute value equals an expected value.
 */
using System;
using solnerex.core.attributes;
using offlinePlay.offlineContext;

namespace offlinePlay.offlinePlay.offlineContext.whereClauses
{
    public class HasAttribute<T> : PropertiesPhrase
    {
        AttributeDefinition<T> attribute;
        T expectedValue;

        public HasAttribute(AttributeDefinition<T> attribute, T expectedValue)
        {
            this.attribute = attribute;
            this.expectedValue = expectedValue;
        }

        public override bool Evaluate(OfflineContext context)
        {
            var value = context.Target.GetAttribute<T>(attribute).Value;
            // A null value matches only a null expected value. Otherwise the value's own Equals
            // decides, so 2 matches 2 but null does not match 0.
            return (value == null && expectedValue == null) || (value != null && value.Equals(expectedValue));
        }
    }
}
