/*
 * Boolean config entry whose setting reads the stored text through the base load, which parses it
 * with bool.TryParse.
 */
using System.Collections.Generic;

namespace solnerex.core.settings.config.definitions
{ 
    public class BoolConfigDefinition : ConfigDefinition<bool>
    {
        public BoolConfigDefinition(string key, bool defaultValue) : base(key, defaultValue)
        {
        }
        protected override ConfigSetting<bool> createSetting()
        {
            return new ConfigSetting<bool>(Key, Default, load, EqualityComparer<bool>.Default);
        }
        protected override bool convert(string stored, out bool value)
        {
            // Only true or false, in any letter case, parse; other text makes load return false.
            return bool.TryParse(stored, out value);
        }
    }


}
