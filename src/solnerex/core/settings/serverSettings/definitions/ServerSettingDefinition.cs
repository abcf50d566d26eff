/*
 * Untyped base for server setting definitions: it registers its key with an optional registry and
 * forwards every read, write, save, revert and version query to the setting that the subclass's
 * get() returns.
 */
using System;
using JsonFx.Json;

namespace solnerex.core.settings.serverSettings.definitions
{
    public abstract class ServerSettingDefinition : ISettingDefinition, IWritableSetting
    {
        private readonly int key;

        protected ServerSettingDefinition(int key, IUniqueKeyRegistry keyRegistry)
        {
            if (keyRegistry != null)
            {
                // The definition itself is registered under its key; without a registry, no
                // registration happens.
                keyRegistry.registerKey(key, this);
            }

            this.key = key;
        }

        /// <summary>
        /// Every member below calls this on each use, so the subclass decides how the backing
        /// setting is created or reused.
        /// </summary>
        protected abstract IWritableSetting get();

        public int Key { get { return key; } }

        public void DeleteWithoutSave()
        {
            get().DeleteWithoutSave();
        }

        public void Revert()
        {
            get().Revert();
        }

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
