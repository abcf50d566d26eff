using solnerex.core.match;

namespace hydra.match.messages {
    /// <summary>
    /// Server effect for a card's ability triggering, with Source as the card and the sound the
    /// trigger plays.
    /// </summary>
    [core.data.JSON.SolnerexJsonEffect]
    public class GenericTriggerEffect : EffectMessage {
        [JsonFx.Json.JsonName("source")]
        public EntityID Source;

        [JsonFx.Json.JsonName("soundEffect")]
        public string soundEffect;
    }
}
