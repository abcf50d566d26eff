/*
 * String config entry; the stored text is used unchanged, so it loads whenever the key exists.
 */
using System.Collections.Generic;

namespace solnerex.core.settings.config.definitions
{ 
    public class StringConfigDefinition : ConfigDefinition<string>
    {
        public StringConfigDefinition(string key, string defaultValue) : base(key, defaultValue)
        {
        }
        protected override ConfigSetting<string> createSetting()
        {
            return new ConfigSetting<string>(Key, Default, load, EqualityComparer<string>.Default);
        }

        protected override bool convert(string stored, out string value)
        {
            // There is no parsing step, so conversion never fails; only a missing key makes load
            // return null.
            value = stored;
            return true;
        }
    }


}
