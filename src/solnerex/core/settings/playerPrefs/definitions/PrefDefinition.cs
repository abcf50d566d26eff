/*
 * Pairs a validated key and an account flag with a writable setting that subclasses supply through
 * get(), and passes every read, write, save, delete and revert through to that setting. Key and
 * IsAccountSetting are the only members answered locally, and namespaceSetting is kept for
 * subclasses to build their settings with.
 */
using System;

namespace solnerex.core.settings.playerPrefs.definitions
{
    /// <summary>
    /// Every member forwards to the setting returned by get(), which is asked again on each call.
    /// </summary>
    public abstract class PrefDefinition : ISettingDefinition, IWritableSetting
    {
        private readonly string key;
        private readonly bool isAccountSetting;
        protected readonly ISetting<string> namespaceSetting;

        protected abstract IWritableSetting get();
        protected PrefDefinition(string key, bool isAccountSetting, ISetting<string> namespaceSetting = null)
        {
            // Null or empty keys throw ArgumentException here, before any field is set.
            assertValidKey(key);
            this.key = key;
            this.isAccountSetting = isAccountSetting;
            // A null namespace is kept as null, since nothing here replaces it.
            this.namespaceSetting = namespaceSetting;
        }
        public string Key { get { return key; } }
        public bool IsAccountSetting { get { return isAccountSetting; } }
        
        private static void assertValidKey(string key)
        {
            if (string.IsNullOrEmpty(key)) throw new ArgumentException("Key cannot be empty.");
        }

        public void DeleteWithoutSave()
        {
            get().DeleteWithoutSave();
        }

        public void Revert()
        {
            get().Revert();
        }

        /// <summary>
        /// Version is the inner setting's own, so callers caching on it see changes made through
        /// any path to that setting.
        /// </summary>
        public ulong Version
        {
            get { return get().Version; }
        }

        ISetting ISettingDefinition.Get()
        {
            return get();
        }

        object ISetting.Get()
        {
            return get().Get();
        }

        /// <summary>
        /// The value is passed on untyped, so any casting is left to the inner setting.
        /// </summary>
        ISaveSettingRequest IWritableSetting.Set(object value)
        {
            return get().Set(value);
        }

        void IWritableSetting.SetWithoutSave(object value)
        {
            get().SetWithoutSave(value);
        }

        ISaveSettingRequest IWritableSetting.Delete()
        {
            return get().Delete();
        }

        ISaveSettingRequest IWritableSetting.Save()
        {
            return get().Save();
        }
    }
}
