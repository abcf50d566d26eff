/*
 * Effect message carrying the source entity ID from JSON field source.
 */
using solnerex.core.match;

namespace hydra.match.messages {
    [core.data.JSON.SolnerexJsonEffect]
    public class LaneTriggerEffect : EffectMessage {
        [JsonFx.Json.JsonName("source")]
        public EntityID Source;
    }
}
