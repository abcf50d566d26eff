/*
 * One localized entry pairing a key with its text value, read from JSON.
 */
using System;

using JsonFx.Json;

namespace solnerex.core.localization.service {
    public class Localization {
        [JsonName("key")]
        public String Key;

        [JsonName("value")]
        public String Value;
    }
}
