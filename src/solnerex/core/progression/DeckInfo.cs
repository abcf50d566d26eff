/*
 * JSON message carrying a deck's colors, name and ID under the keys "colors", "name" and "id".
 */
using core.data.JSON;
using solnerex.core.deck;

using JsonFx.Json;

using hydra.enums;

namespace solnerex.core.progression
{
    [SolnerexJsonMessageAttribute(false)]
    public class DeckInfo
    {
        [JsonName("colors")]
        public Colors[] Colors;
        [JsonName("name")]
        public string Name;
        [JsonName("id")]
        public DeckID ID;
    }
}
