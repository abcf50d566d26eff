/*
 * Describes one attribute by integer key and value type V, and creates MutableAttribute<V>
 * instances for that key. The untyped IAttributeDefinition factories forward to the typed ones, so
 * code that only knows the interface can still create attributes.
 */
using System;

namespace solnerex.core.attributes
{
    public sealed class AttributeDefinition<V> : IAttributeDefinition
    {
        private static readonly Type _ValueType = typeof (V);
        private static readonly V _Default = default(V);

        private readonly int _Key;

        public AttributeDefinition(int key)
        {
            _Key = key;
        }

        public int Key
        {
            get { return this._Key; }
        }

        public Type ValueType
        {
            get { return _ValueType; }
        }

        public MutableAttribute<V> Factory()
        {
            return new MutableAttribute<V>(this.Key);
        }

        public MutableAttribute<V> Factory(V value)
        {
            // Original and mod values fall back to default(V), for example 0 for int or null for
            // int?.
            return new MutableAttribute<V>(this.Key, value, _Default, _Default);
        }

        public MutableAttribute<V> Factory(V value, V originalValue, V modValue)
        {
            return new MutableAttribute<V>(this.Key, value, originalValue, modValue);
        }

#region IAttributeDefinition

        IMutableAttribute IAttributeDefinition.Factory()
        {
            return this.Factory();
        }

        IMutableAttribute IAttributeDefinition.Factory(object value, object originalValue, object modValue)
        {
            // Only value is type-checked. If it is not a V, all three values fall back to
            // default(V) instead of throwing, so a boxed long passed to an int definition gives 0,
            // 0, 0.
            if(value is V)
            {
                return this.Factory((V)value, (V)originalValue, (V)modValue);
            }
            return this.Factory(_Default, _Default, _Default);
        }
#endregion
    }
}
