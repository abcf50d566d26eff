/*
 * Effect message carrying a source entity ID and a sound effect name, read from JSON.
 */
using solnerex.core.match;

namespace hydra.match.messages {
    [core.data.JSON.SolnerexJsonEffect]
    public class LastGaspEffect : EffectMessage {
        [JsonFx.Json.JsonName("source")]
        public EntityID Source;
        [JsonFx.Json.JsonName("soundFX")]
        public string SoundFX;
    }
}
