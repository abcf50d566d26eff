using JsonFx.Json;

namespace solnerex.core.attributes
{
    /// <summary>
    /// Read access to one attribute. The values live here; MutableAttribute adds the writes. It
    /// travels as its key and values under their JsonNames.
    /// </summary>
    public abstract class ReadOnlyAttribute<V> : IAttribute<V>
    {
        private readonly int _Key;

        protected V value;
        protected V originalValue;
        protected V modValue;
        protected ulong version;

        protected ReadOnlyAttribute(int key)
        {
            _Key = key;
        }

        [JsonName("name")]
        public int Name
        {
            get { return this._Key; }
        }

        [JsonName("value")]
        public V Value
        {
            get { return this.value; }
        }

        [JsonName("originalValue")]
        public V OriginalValue
        {
            get { return this.originalValue; }
        }

        [JsonName("modValue")]
        public V ModValue
        {
            get { return this.modValue; }
        }

        public ulong Version
        {
            get { return this.version; }
        }

        object IAttribute.Value
        {
            get { return this.value; }
        }
    }
}
