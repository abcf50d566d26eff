namespace solnerex.core.settings.playerPrefs
{
    /// A `VersionedModel` which can is backed by `PlayerPrefs` and allows for in-memory temporary values 
    /// that can be managed independently from the informationequired to manage them.
    /// 
    /// - backed by persistent values *and* allows for in-memory values *before* commit
    /// - uses settings to get the values needed to for the process
    /// - marks dirty (only at the end), so can be used with other systems wanting to cache their values
    /// - overrides VersionedModel, so can also be a building block for larger versioned models
    /// 
    public class PrefSetting<T> : VersionedModel, IWritableSetting<T>
    {
        // MARK: Storage
        public delegate bool Load(string key, out T value);
        /// <summary>
        /// Store and DeleteKey receive the namespaced storage key, never the bare key.
        /// </summary>
        public delegate void Store(string key, T value);
        public delegate void DeleteKey(string key);

        private readonly ISetting<string> namespaceSetting;
        private readonly string key;
        private readonly Load load;
        private readonly Store store;
        private readonly DeleteKey deleteKey;
        private readonly System.Collections.Generic.IEqualityComparer<T> comparer;

        // MARK: Performance Optimization
        private readonly SettingCache<T> cache;

        public PrefSetting(string key, T defaultValue, Load load, Store store, DeleteKey deleteKey, System.Collections.Generic.IEqualityComparer<T> comparer, ISetting<string> namespaceSetting = null)
        {
            this.key = key;
            this.load = load;
            this.store = store;
            this.deleteKey = deleteKey;
            this.comparer = comparer;
            cache = new SettingCache<T>(loadFromStorage, defaultValue, comparer);
            // With no namespace given, an empty one is used, so storageKey is the bare key.
            this.namespaceSetting = namespaceSetting ?? new RuntimeSetting<string>(string.Empty);
        }

        // MARK: Storage access
        protected virtual string storageKey
        {
            // Example: key "volume" with namespace "p1" gives "volume.p1"; an empty namespace
            // leaves "volume".
            get
            {
                var nameSpace = namespaceSetting.Get();
                return string.IsNullOrEmpty(nameSpace)
                    ? key
                    : string.Format("{0}.{1}", key, nameSpace);
            }
        }

        private bool loadFromStorage(out T value)
        {
            return load(storageKey, out value);
        }

        // MARK: Temporary Values
        protected virtual void set(T value)
        {
            // Compared against the current value, which is the default when no temp value exists,
            // so setting the default then does nothing and Save writes nothing.
            if (!comparer.Equals(value, cache.Value))
            {
                cache.Value = value;
                markDirty();
            }
        }

        // MARK: Deletion
        private void delete()
        {
            cache.Delete();
        }

        // MARK: Public Mutation
        public SaveRequest Set(T value)
        {
            set(value);
            return Save();
        }

        public void SetWithoutSave(T value)
        {
            set(value);
        }

        public SaveRequest Save()
        {
            // Writes only when the temp value is new or differs from the stored one, avoiding
            // redundant writes.
            if (cache.TempExists)
            {
                if (!(cache.StoredExists && comparer.Equals(cache.StoredValue, cache.Value)))
                {
                    store(storageKey, cache.Value);
                }
            }
            else
            {
                // No temp value means deleted; the key is removed only if something was stored.
                if (cache.StoredExists)
                {
                    deleteKey(storageKey);
                }
            }
            // The cache then treats the temp state as stored, so a later Revert returns here.
            cache.Commit();
            // Storage writes are synchronous, so one shared, already completed request serves
            // every call.
            return SaveNOOP;
        }

        private static SaveRequest SaveNOOP = new SaveRequest();

        public virtual T Get()
        {
            return cache.Value;
        }

        public SaveRequest Delete()
        {
            delete();
            return Save();
        }
        public void DeleteWithoutSave()
        {
            delete();
        }
        public void Revert()
        {
            // Drops unsaved changes back to the last committed or loaded state; storage is not
            // touched.
            cache.Revert();
        }
        protected void clearCache()
        {
            // The next access reloads from storage and loses any unsaved temp value.
            cache.Clear();
        }

        // MARK: Convenience

        public static implicit operator T(PrefSetting<T> setting)
        {
            return setting.Get();
        }

        public override string ToString()
        {
            return System.Convert.ToString(Get());
        }

        public override ulong Version
        {
            // Includes the namespace version so switching namespace changes this version as well.
            get { return base.Version + cache.Version + namespaceSetting.Version; }
        }

        /// <summary>
        /// A value of the wrong type throws InvalidCastException.
        /// </summary>
        ISaveSettingRequest IWritableSetting.Set(object value) { return Set((T)value); }
        void IWritableSetting.SetWithoutSave(object value) { SetWithoutSave((T)value); }
        ISaveSettingRequest IWritableSetting.Delete() { return Delete(); }
        void IWritableSetting.DeleteWithoutSave() { DeleteWithoutSave(); }
        object ISetting.Get() { return Get(); }
        ISaveSettingRequest IWritableSetting.Save() { return Save(); }
        ISaveSettingRequest IWritableSetting<T>.Set(T value) { return Set(value); }
        void IWritableSetting<T>.SetWithoutSave(T value) { SetWithoutSave(value); }
    }
}
