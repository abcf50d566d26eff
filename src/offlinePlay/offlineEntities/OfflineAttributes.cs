/*
 * Attribute store with an optional parent chain. Keys set here shadow the parent's, and lookups of
 * keys not set here fall through to the parent, so one attribute set can inherit from another. A
 * key set tracks what was set locally, and serialization flattens the whole chain into one set.
 */
using System.Collections.Generic;
using solnerex.core.attributes;

namespace offlinePlay.offlineEntities
{
    public class OfflineAttributes : IHasAttributes, IEnumerable<IAttribute>
    {
        private readonly MutableAttributes attributes = new MutableAttributes();
        /// <summary>
        /// Keys set directly on this instance; membership decides whether a lookup is answered here
        /// or by the parent.
        /// </summary>
        private readonly HashSet<int> actualAttributes = new HashSet<int>();
        private OfflineAttributes parentAttributes;

        public OfflineAttributes(OfflineAttributes parentAttributes)
        {
            this.parentAttributes = parentAttributes;
        }

        public IAttribute GetAttribute(int key)
        {
            // Without a parent, every lookup goes to the local store, even for keys never set.
            return actualAttributes.Contains(key) || parentAttributes == null
                ? attributes.GetAttribute(key)
                : parentAttributes.GetAttribute(key);
        }

        public IAttribute<V> GetAttribute<V>(AttributeDefinition<V> definition)
        {
            return actualAttributes.Contains(definition.Key) || parentAttributes == null
                ? attributes.GetAttribute(definition)
                : parentAttributes.GetAttribute(definition);
        }

        public T GetAttributeValue<T>(AttributeDefinition<T> definition, T defaultValue) where T : class
        {
            if (actualAttributes.Contains(definition.Key))
            {
                return this.GetAttribute(definition).Value;
            }
            if (parentAttributes != null)
            {
                return parentAttributes.GetAttributeValue(definition, defaultValue);
            }
            return defaultValue;
        }

        public T? GetAttributeValue<T>(AttributeDefinition<T?> definition, T defaultValue) where T : struct
        {
            if (actualAttributes.Contains(definition.Key))
            {
                // Unwraps the stored nullable; if the stored value is null this throws
                // InvalidOperationException.
                return this.GetAttribute(definition).Value.Value;
            }
            if (parentAttributes != null)
            {
                return parentAttributes.GetAttributeValue(definition, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Replaces the parent, so keys not set locally resolve through the new chain from then on.
        /// </summary>
        public void HasParent(OfflineAttributes parent)
        {
            parentAttributes = parent;
        }

        public OfflineAttributes Has<T>(AttributeDefinition<T> attribute, T value)
        {
            AddAttribute(attribute, value);
            return this;
        }

        public void AddAttribute<T>(AttributeDefinition<T> attribute, T value)
        {
            actualAttributes.Add(attribute.Key);
            attributes.SetAttribute(attribute.Factory(value));
        }

        public void RemoveAttribute<T>(AttributeDefinition<T> attribute)
        {
            // Removing a key un-shadows it, so a parent's value for it shows through again.
            actualAttributes.Remove(attribute.Key);
            attributes.ClearAttribute(attribute);
        }

        public MutableAttributes SerializeAttributes()
        {
            var keys = new HashSet<int>();
            // Worked example: if the parent sets keys 1 and 2 and this instance sets 2, keys {1,
            // 2} are gathered. GetAttribute then returns the parent's 1 and this instance's 2.
            for (OfflineAttributes attrs = this; attrs != null; attrs = attrs.parentAttributes)
            {
                keys.UnionWith(attrs.actualAttributes);
            }
            var output = new MutableAttributes();
            foreach (int key in keys)
            {
                output.SetAttribute(GetAttribute(key));
            }
            return output;
        }

        public IEnumerator<IAttribute> GetEnumerator()
        {
            // Enumeration covers only attributes set on this instance; SerializeAttributes gives
            // the merged view.
            return attributes.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
