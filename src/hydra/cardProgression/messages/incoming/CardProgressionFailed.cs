/*
 * Incoming JSON message reporting a refused card progression. It carries the source and target
 * archetype IDs under from and to, plus a localizable reason.
 */
using core.data.JSON;
using solnerex.core.archetypes;
using solnerex.core.localization;

namespace hydra.cardProgression.messages.incoming {
    [SolnerexJsonMessage]
    public class CardProgressionFailed : NetworkMessageEvent {
        [JsonFx.Json.JsonName("from")]
        public ArchetypeID From;
        [JsonFx.Json.JsonName("to")]
        public ArchetypeID To;
        [JsonFx.Json.JsonName("reason")]
        public LocalizableText Reason;
    }
}
