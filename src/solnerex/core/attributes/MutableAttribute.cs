namespace solnerex.core.attributes
{
    /// <summary>
    /// A blank attribute starts at version 0, one made with values at version 1; every write
    /// raises the version by one.
    /// </summary>
    public sealed class MutableAttribute<V> : ReadOnlyAttribute<V>, IMutableAttribute
    {
        public MutableAttribute(int key)
            : base(key)
        {
        }

        public MutableAttribute(int key, V value, V originalValue, V modValue)
            : base(key)
        {
            this.value = value;
            this.originalValue = originalValue;
            this.modValue = modValue;
            this.version = 1;
        }

        public new V Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                this.version++;
            }
        }

        /// <summary>
        /// Throws InvalidCastException when the attribute holds another value type.
        /// </summary>
        public void Set(IAttribute attribute)
        {
            var typed = (IAttribute<V>)attribute;
            this.value = typed.Value;
            this.originalValue = typed.OriginalValue;
            this.modValue = typed.ModValue;
            this.version++;
        }

        public void Clear()
        {
            this.value = default(V);
            this.originalValue = default(V);
            this.modValue = default(V);
            this.version++;
        }
    }
}
