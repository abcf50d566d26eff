namespace solnerex.core.settings
{
    /// A versioned value for which the "storedValue" can be managed independently of changes made 
    /// to the instances contained cache values.
    /// 
    /// - supplying a default value allows for a "no-configuration" operation
    /// - tracks whether the value is changed from an underlying store
    /// - decouples the value's lifecycle from its usage as a cache
    /// - determines reversion of temp values
    /// 
    public class SettingCache<T> : VersionedModel
    {
        // MARK: Underlying value cache
        private bool tempExists;
        private T value;

        // MARK: Underlying stored value
        private bool storedExists;
        private T storedValue;

        // MARK: Cache handling.
        public delegate bool Load(out T value);
        private readonly Load loadFromStorage;
        private bool storageCached;

        // MARK: Immutable state
        private readonly T defaultValue;
        private readonly System.Collections.Generic.IEqualityComparer<T> comparer;

        public SettingCache(Load loadFromStorage, T defaultValue, System.Collections.Generic.IEqualityComparer<T> comparer)
        {
            this.loadFromStorage = loadFromStorage;
            this.defaultValue = defaultValue;
            this.comparer = comparer;
        }

        public bool TempExists
        {
            get
            {
                // Every public member first loads from storage once, so the first touch may hit
                // storage.
                assertCache();
                return tempExists;
            }
        }

        public T Value
        {
            get
            {
                assertCache();
                // Without a temp value the default is returned, never the loaded value.
                return tempExists ? value : defaultValue;
            }
            set
            {
                assertCache();
                // Assigning a value while no temp value exists always creates one, even if it
                // equals the default.
                if (!(tempExists && comparer.Equals(this.value, value)))
                {
                    this.value = value;
                    tempExists = true;

                    // dirty the model
                    markDirty();
                }
            }
        }

        /// <summary>
        /// Only drops the temp value; the stored value stays until Commit.
        /// </summary>
        public void Delete()
        {
            assertCache();
            if (tempExists)
            {
                // reset the temporary value
                tempExists = false;

                // dirty the model
                markDirty();
            }
        }

        public bool StoredExists
        {
            get
            {
                assertCache();
                return storedExists;
            }
        }
        public T StoredValue
        {
            get
            {
                assertCache();
                // Throws InvalidOperationException when nothing is stored; check StoredExists
                // first.
                if (!storedExists) throw new System.InvalidOperationException();
                return storedValue;
            }
        }

        private void assertCache()
        {
            if (!storageCached)
            {
                storedExists = loadFromStorage(out storedValue);
                // After loading, the temp state mirrors storage, so there is nothing to revert or
                // commit.
                tempExists = storedExists;
                value = storedValue;
                storageCached = true;
            }
        }

        public void Revert()
        {
            assertCache();

            // Marks dirty only when the temp state actually differs from storage.
            if (!(tempExists == storedExists && comparer.Equals(value, storedValue)))
            {
                // revert values
                tempExists = storedExists;
                value = storedValue;

                // dirty the model
                markDirty();
            }
        }

        public void Commit()
        {
            assertCache();

            // Records the temp state as stored; it does not write to storage itself.
            if (!(storedExists == tempExists && comparer.Equals(storedValue, value)))
            {
                // change values
                storedExists = tempExists;
                storedValue = value;

                // dirty the model
                markDirty();
            }
        }

        public void Clear()
        {
            // Does not reload; loading waits for the next access.
            if (storageCached)
            {
                // invalidate value
                storageCached = false;

                // dirty the model
                markDirty();
            }
        }
    }
}
