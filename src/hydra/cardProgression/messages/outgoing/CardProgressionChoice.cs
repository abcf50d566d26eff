/*
 * Outgoing JSON message carrying the chosen source and target archetype IDs as from and to. Both
 * are readonly and set only through the constructor.
 */
using core.data.JSON;
using solnerex.core.archetypes;

namespace hydra.cardProgression.messages.outgoing {
    [SolnerexJsonMessage]
    public class CardProgressionChoice : NetworkMessageEvent {
        [JsonFx.Json.JsonName("from")]
        public readonly ArchetypeID From;
        [JsonFx.Json.JsonName("to")]
        public readonly ArchetypeID To;

        public CardProgressionChoice(ArchetypeID from, ArchetypeID to) {
            From = from;
            To = to;
        }
    }
}
