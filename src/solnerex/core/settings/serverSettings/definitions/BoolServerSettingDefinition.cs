/*
 * Boolean server setting stored as an integer: reads turn any nonzero integer into true, and
 * writes store true as 1 and false as 0.
 */
using System;
using System.Collections.Generic;

namespace solnerex.core.settings.serverSettings.definitions
{
    public class BoolServerSettingDefinition : ServerSettingDefinition<bool>
    {
        public BoolServerSettingDefinition(int key, bool defaultValue, IUniqueKeyRegistry keyRegistry = null)
            : base(key, defaultValue, keyRegistry)
        {
        }

        protected override ServerSetting<bool> createSetting()
        {
            var storage = ServerSettingStorage.Find();
            // The first converter turns a stored integer into a bool for loading, the second turns
            // a bool into an integer for storing.
            var translator = new ServerSettingTranslator<bool>(storage, Convert.ToBoolean, Convert.ToInt32);
            return new ServerSetting<bool>(Key, Default, translator.Load, translator.Store, translator.DeleteKey, storage.GetAccountID, EqualityComparer<bool>.Default);
        }
    }
}
