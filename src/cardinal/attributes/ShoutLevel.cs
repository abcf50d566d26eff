/*
 * Pairs a numeric level with a localizable name, each mapped from its own JSON key.
 */
using solnerex.core.localization;
using JsonFx.Json;

namespace cardinal.attributes
{
    public class ShoutLevel
    {
        [JsonName("level")]
        public int Level;

        [JsonName("name")]
        public LocalizableText Name;
    }
}
