/*
 * Holds one integer-keyed setting for the current account, backed by a SettingCache that separates
 * pending edits from the last stored value. Every cache access first compares the account ID
 * against the cached one and clears the cache when it differs, so values never carry over between
 * accounts. Set and Delete change only the pending state; Save compares pending with stored,
 * returns a store, delete or no-op request, and commits.
 */
using System.Collections.Generic;
using solnerex.core.account;
using solnerex.core.settings.serverSettings.save;

namespace solnerex.core.settings.serverSettings
{
    public class ServerSetting<T> : VersionedModel, IWritableSetting<T>
    {
        // To avoid a dependency between ServerSetting and AccountProvider,
        // we just cache the AccountID. 
        // This is marginally less safe than geting the value from AccountProvider,
        // since AccountProvider is the most basic holder of account state available.
        // (this also avoids there being 2 default states with regards to the currently
        // active user.)
        private AccountID cachedID;

        /// <summary>
        /// Shared no-op request, already completed as successful, returned whenever Save has
        /// nothing to send.
        /// </summary>
        private static SaveRequest SaveNOOP = new SaveNoop();

        public delegate DeleteOne DeleteKey(int key);

        public delegate AccountID GetAccountID();

        public delegate bool Load(int key, out T value);

        public delegate SaveOne Store(int key, T value);

        private readonly int key;
        private readonly IEqualityComparer<T> comparer;
        private readonly Load load;
        private readonly Store store;
        private readonly DeleteKey deleteKey;
        private readonly GetAccountID getAccountID;
        /// <summary>
        /// Accessed only through the cache property below, so the account check runs first.
        /// </summary>
        private readonly SettingCache<T> unsafeCache;

        public ServerSetting(int key, T defaultValue, Load load, Store store, DeleteKey deleteKey, GetAccountID getAccountID, IEqualityComparer<T> comparer)
        {
            this.key = key;
            this.load = load;
            this.store = store;
            this.deleteKey = deleteKey;
            this.comparer = comparer;
            this.getAccountID = getAccountID;
            this.unsafeCache = new SettingCache<T>(loadFromStorage, defaultValue, comparer);
        }

        private SettingCache<T> cache
        {
            get
            {
                clearCacheIfNeeded();
                return unsafeCache;
            }
        }

        private bool loadFromStorage(out T value)
        {
            return load(key, out value);
        }

        private void set(T value)
        {
            // Writing an equal value is skipped, so it neither marks the model dirty nor creates a
            // save.
            if (comparer.Equals(value, cache.Value))
            {
                return;
            }

            cache.Value = value;
            markDirty();
        }

        private void delete()
        {
            cache.Delete();
        }

        public SaveRequest Set(T value)
        {
            set(value);
            return Save();
        }

        public void SetWithoutSave(T value)
        {
            set(value);
        }

        /// <summary>
        /// E.g. stored 3 and pending 5 gives store(key, 5); pending equal to stored gives the
        /// no-op; pending deleted while a stored value exists gives deleteKey(key).
        /// </summary>
        public SaveRequest Save()
        {
            var result = SaveNOOP;
            if (cache.TempExists)
            {
                if (cache.StoredExists == false || comparer.Equals(cache.StoredValue, cache.Value) == false)
                {
                    result = store(key, cache.Value);
                }
            }
            else if (cache.StoredExists)
            {
                result = deleteKey(key);
            }

            // Commit runs on every path, so a later Save with no new edits returns the no-op.
            cache.Commit();
            return result;
        }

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
            cache.Revert();
        }

        public static implicit operator T(ServerSetting<T> setting)
        {
            return setting.Get();
        }

        /// <summary>
        /// cachedID is assigned before the cache property is used, so the nested check in that
        /// getter sees matching IDs and does not recurse.
        /// </summary>
        private void clearCacheIfNeeded()
        {
            var id = getAccountID();
            if (cachedID != id)
            {
                cachedID = id;
                cache.Clear();
            }
        }

        public override ulong Version
        {
            get
            {
                clearCacheIfNeeded();
                // Combines this model's own version with the cache's, after any account switch has
                // cleared the cache.
                return base.Version + cache.Version;
            }
        }

        ISaveSettingRequest IWritableSetting.Set(object value)
        {
            // A value that is not a T makes the cast throw InvalidCastException.
            return Set((T) value);
        }

        void IWritableSetting.SetWithoutSave(object value)
        {
            SetWithoutSave((T) value);
        }

        ISaveSettingRequest IWritableSetting.Delete()
        {
            return Delete();
        }

        void IWritableSetting.DeleteWithoutSave()
        {
            DeleteWithoutSave();
        }

        object ISetting.Get()
        {
            return Get();
        }

        ISaveSettingRequest IWritableSetting.Save()
        {
            return Save();
        }

        ISaveSettingRequest IWritableSetting<T>.Set(T value)
        {
            return Set(value);
        }

        void IWritableSetting<T>.SetWithoutSave(T value)
        {
            SetWithoutSave(value);
        }
    }
}
