/*
 * Integer config entry whose setting loads the stored text through the base load and int.TryParse.
 */
using System.Collections.Generic;

namespace solnerex.core.settings.config.definitions
{ 
    public class IntConfigDefinition : ConfigDefinition<int>
    {
        public IntConfigDefinition(string key, int defaultValue) : base(key, defaultValue)
        {
        }
        protected override ConfigSetting<int> createSetting()
        {
            return new ConfigSetting<int>(Key, Default, load, EqualityComparer<int>.Default);
        }
        protected override bool convert(string stored, out int value)
        {
            // Text with a fraction, or a value outside the int range, fails, and load then returns
            // 0.
            return int.TryParse(stored, out value);
        }
    }


}
