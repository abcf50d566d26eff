/*
 * Holds one currency mapping read from JSON as a pair of strings, a from value and a to value.
 */
using System;
using JsonFx.Json;

namespace cardinal.src.commerce.lookup
{
    [Serializable]
    public class CurrencyOverride
    {
        [JsonName("from")]
        public string From;

        [JsonName("to")]
        public string To;
    }
}
