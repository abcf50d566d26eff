/*
 * Incoming JSON message confirming a card progression, with source and target archetype IDs under
 * from and to.
 */
using core.data.JSON;
using solnerex.core.archetypes;

namespace hydra.cardProgression.messages.incoming {
    [SolnerexJsonMessage]
    public class CardProgressionSucceeded : NetworkMessageEvent {
        [JsonFx.Json.JsonName("from")]
        public ArchetypeID From;
        [JsonFx.Json.JsonName("to")]
        public ArchetypeID To;
    }
}
