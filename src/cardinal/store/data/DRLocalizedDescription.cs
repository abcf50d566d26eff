/*
 * Holds one locale's name and its short and long descriptions, read by JsonFx from the JSON keys
 * name, short, long and locale.
 */
using JsonFx.Json;

namespace cardinal.store.data
{
    public class DRLocalizedDescription
    {
        [JsonName("name")]
        public string name;

        [JsonName("short")]
        public string shortDescription;

        [JsonName("long")]
        public string longDescription;

        [JsonName("locale")]
        public string locale;
    }
}
