/*
 * Effect message carrying a player entity ID read from JSON field playerID.
 */
using solnerex.core.match;

namespace hydra.match.effects {
    [core.data.JSON.SolnerexJsonEffect]
    public class SkipMulligan : EffectMessage {
        [JsonFx.Json.JsonName("playerID")]
        public EntityID PlayerID;
    }
}
