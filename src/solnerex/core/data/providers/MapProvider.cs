/*
 * Data provider backed by a VersionedMap that Initialize fills once and that All then exposes
 * read-only. All throws InvalidOperationException before initialization, and a second Initialize
 * call throws too. Version sums the base version and the map's version, so a change in either
 * changes the result.
 */
namespace solnerex.core.data.providers {
    using solnerex.core.data;
    using System;
    using System.Collections.Generic;

    public abstract class MapProvider<K, V> : DataProvider
    {
        protected readonly VersionedMap<K, V> writableAll = new VersionedMap<K, V>();

        public ReadOnlyVersionedMap<K, V> All
        {
            get {
                if (!Initialized) {
                    throw new InvalidOperationException(
                        string.Format(
                            "{0}:{1} not initialized.",
                            this.GetType().ToString(),
                            this.name));
                }
                return writableAll.AsReadOnly;
            }
        }
        
        public override ulong Version
        {
            get
            {
                return base.Version + writableAll.Version;
            }
        }

        public virtual void Initialize(IDictionary<K, V> items)
        {
            if(Initialized) {
                throw new InvalidOperationException(
                    string.Format(
                        "{0}:{1} already initialized.",
                        this.GetType().ToString(),
                        this.name));
            }

			writableAll.Set(items);
            // Set only after the map is filled, so All never opens onto an unfilled map; the flag
            // change also marks the provider dirty for the next Version read.
            Initialized = true;
        }
    }
}
