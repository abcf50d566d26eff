/*
 * Forwards every read to one wrapped MutableAttributes and offers no way to write to it; the two
 * constructors differ only in whether anyone else holds that collection.
 */
using System.Collections;
using System.Collections.Generic;

namespace solnerex.core.attributes
{
    /// <summary>
    /// Read access to a MutableAttributes; its changes show through.
    /// </summary>
    public class ReadOnlyAttributes : IHasAttributes
    {
        private readonly MutableAttributes attributes;

        internal ReadOnlyAttributes(MutableAttributes attributes)
        {
            this.attributes = attributes;
        }

        /// <summary>
        /// Copies the given attributes into a new MutableAttributes that no other code holds, so
        /// later changes elsewhere do not show here.
        /// </summary>
        public ReadOnlyAttributes(IEnumerable<IAttribute> attributes)
        {
            this.attributes = new MutableAttributes();
            this.attributes.UpdateWith(attributes);
        }

        public IAttribute GetAttribute(int key)
        {
            return attributes.GetAttribute(key);
        }

        public ReadOnlyAttribute<V> GetAttribute<V>(AttributeDefinition<V> definition)
        {
            return attributes.GetAttribute(definition);
        }

        /// <summary>
        /// The interface version returns the same object as the public overload, typed only as
        /// IAttribute&lt;V&gt;.
        /// </summary>
        IAttribute<V> IHasAttributes.GetAttribute<V>(AttributeDefinition<V> definition)
        {
            return attributes.GetAttribute(definition);
        }

        public IEnumerator<IAttribute> GetEnumerator()
        {
            return attributes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return attributes.GetEnumerator();
        }
    }
}
