/*
 * Effect message carrying source and target entity IDs, read from the JSON fields source and
 * target.
 */
using solnerex.core.match;

namespace hydra.match.messages {
    [core.data.JSON.SolnerexJsonEffect]
    public class AttackFizzledEffect : EffectMessage {
        [JsonFx.Json.JsonName("source")]
        public EntityID Source;

        [JsonFx.Json.JsonName("target")]
        public EntityID Target;
    }
}
