/*
 * Lethal effect message read from JSON, carrying the source entity ID.
 */
using solnerex.core.match;

namespace hydra.match.effects
{
    [core.data.JSON.SolnerexJsonEffect]
    public class LethalEffect : EffectMessage {
            [JsonFx.Json.JsonName("source")]
            public EntityID Source;
    }
}
