/*
 * Float config entry whose setting loads the stored text through the base load and float.TryParse.
 */
using System.Collections.Generic;

namespace solnerex.core.settings.config.definitions
{
    public class FloatConfigDefinition : ConfigDefinition<float>
    {
        public FloatConfigDefinition(string key, float defaultValue) : base(key, defaultValue)
        {
        }
        protected override ConfigSetting<float> createSetting()
        {
            return new ConfigSetting<float>(Key, Default, load, EqualityComparer<float>.Default);
        }

        protected override bool convert(string stored, out float value)
        {
            // Parsing follows the current culture's number format; text that does not parse makes
            // load return 0 and false.
            return float.TryParse(stored, out value);
        }
    }


}
