using solnerex.core.match;

namespace hydra.match.messages {
    /// <summary>
    /// Server effect for a unit being deployed, with Source as the unit and the sound its deploy
    /// plays.
    /// </summary>
    [core.data.JSON.SolnerexJsonEffect]
    public class SummonEffect : EffectMessage {
        [JsonFx.Json.JsonName("source")]
        public EntityID Source;

        [JsonFx.Json.JsonName("soundFX")]
        public string soundFX;
    }
}
