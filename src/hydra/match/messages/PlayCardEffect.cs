/*
 * Effect message carrying a source entity ID and a card type, read from source and cardType.
 */
using solnerex.core.match;
using hydra.enums;

namespace hydra.match.messages {
    [core.data.JSON.SolnerexJsonEffect]
    public class PlayCardEffect : EffectMessage {
        [JsonFx.Json.JsonName("source")]
        public EntityID Source;
        [JsonFx.Json.JsonName("cardType")]
        public CardTypes CardType;
    }
}
