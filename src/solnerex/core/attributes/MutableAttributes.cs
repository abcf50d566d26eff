using System.Collections;
using System.Collections.Generic;

namespace solnerex.core.attributes
{
    /// <summary>
    /// A set of attributes by key. Looking up a key not yet stored stores a blank attribute made by
    /// its definition, and writes change stored attributes in place, so an attribute handed out
    /// once sees every later change of its key.
    /// </summary>
    public class MutableAttributes : IHasAttributes
    {
        protected readonly Dictionary<int, IMutableAttribute> data = new Dictionary<int, IMutableAttribute>();

        private readonly IAttributeDefinitions definitions;
        private ReadOnlyAttributes readOnly;

        /// <summary>
        /// Uses the definitions given to AttributeDefinitions.Initialize.
        /// </summary>
        public MutableAttributes()
            : this(AttributeDefinitions.Definitions)
        {
        }

        public MutableAttributes(IAttributeDefinitions definitions)
        {
            this.definitions = definitions;
        }

        public ReadOnlyAttributes AsReadOnly
        {
            get { return readOnly ?? (readOnly = new ReadOnlyAttributes(this)); }
        }

        /// <summary>
        /// Null for a key that is neither stored nor known to the definitions.
        /// </summary>
        public IAttribute GetAttribute(int key)
        {
            return getAttribute(key, null);
        }

        public MutableAttribute<V> GetAttribute<V>(AttributeDefinition<V> definition)
        {
            return (MutableAttribute<V>)getAttribute(definition.Key, definition);
        }

        IAttribute<V> IHasAttributes.GetAttribute<V>(AttributeDefinition<V> definition)
        {
            return this.GetAttribute(definition);
        }

        private IMutableAttribute getAttribute(int key, IAttributeDefinition definition)
        {
            IMutableAttribute attribute;
            if (!data.TryGetValue(key, out attribute))
            {
                attribute = getAttributeInternal(key);
                if (attribute == null)
                {
                    if (definition == null && definitions != null)
                    {
                        definition = definitions[key];
                    }

                    if (definition == null)
                    {
                        return null;
                    }

                    attribute = definition.Factory();
                }

                data[key] = attribute;
            }

            return attribute;
        }

        /// <summary>
        /// Asked for a key not stored yet, before a blank is made; null lets the blank be made.
        /// </summary>
        protected virtual IMutableAttribute getAttributeInternal(int key)
        {
            return null;
        }

        /// <summary>
        /// A stored attribute of that key takes the values; otherwise the given one is stored.
        /// </summary>
        public virtual void SetAttribute(IAttribute attribute)
        {
            IMutableAttribute stored;
            if (data.TryGetValue(attribute.Name, out stored))
            {
                stored.Set(attribute);
            }
            else
            {
                data.Add(attribute.Name, (IMutableAttribute)attribute);
            }
        }

        public void UpdateWith(IEnumerable<IAttribute> attributes)
        {
            foreach (var attribute in attributes)
            {
                SetAttribute(attribute);
            }
        }

        /// <summary>
        /// Keys missing from the given attributes are left cleared.
        /// </summary>
        public void ReplaceWith(IEnumerable<IAttribute> attributes)
        {
            Clear();
            UpdateWith(attributes);
        }

        public void ClearAttribute(IAttributeDefinition definition)
        {
            IMutableAttribute stored;
            if (data.TryGetValue(definition.Key, out stored))
            {
                stored.Clear();
            }
        }

        /// <summary>
        /// Clears every stored attribute in place rather than removing it.
        /// </summary>
        public virtual void Clear()
        {
            foreach (var attribute in data.Values)
            {
                attribute.Clear();
            }
        }

        /// <summary>
        /// A copy with its own attributes, so writes to either side don't reach the other. Values
        /// themselves are shared, not copied.
        /// </summary>
        public MutableAttributes Clone()
        {
            var clone = new MutableAttributes(definitions);
            foreach (var pair in data)
            {
                var copy = (IMutableAttribute)System.Activator.CreateInstance(pair.Value.GetType(), pair.Key);
                copy.Set(pair.Value);
                clone.data.Add(pair.Key, copy);
            }
            return clone;
        }

        public IEnumerator<IAttribute> GetEnumerator()
        {
            foreach (var attribute in data.Values)
            {
                yield return attribute;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public static implicit operator ReadOnlyAttributes(MutableAttributes attributes)
        {
            return attributes != null ? attributes.AsReadOnly : null;
        }
    }
}
