/*
 * Integer server setting that needs no conversion, so loading and storing pass the value through
 * unchanged.
 */
using System.Collections.Generic;

namespace solnerex.core.settings.serverSettings.definitions
{
    public class IntServerSettingDefinition : ServerSettingDefinition<int>
    {
        public IntServerSettingDefinition(int key, int defaultValue, IUniqueKeyRegistry keyRegistry = null)
            : base(key, defaultValue, keyRegistry)
        {
        }

        protected override ServerSetting<int> createSetting()
        {
            var storage = ServerSettingStorage.Find();
            var translator = new ServerSettingTranslator<int>(storage, noop, noop);
            return new ServerSetting<int>(Key, Default, translator.Load, translator.Store, translator.DeleteKey, storage.GetAccountID, EqualityComparer<int>.Default);
        }

        /// <summary>
        /// Identity converter used for both directions.
        /// </summary>
        private static int noop(int value)
        {
            return value;
        }
    }
}
