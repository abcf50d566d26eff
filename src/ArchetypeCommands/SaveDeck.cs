/*
 * Message event that wraps one SerializableDeck, stored by reference and serialized under "deck".
 */
using core.data.JSON;
using solnerex.core.deck;
using JsonFx.Json;

namespace ArchetypeCommands
{
    public class SaveDeck : NetworkMessageEvent
    {
        [JsonName("deck")]
        public SerializableDeck Deck;

        public SaveDeck(SerializableDeck deck)
        {
            this.Deck = deck;
        }
    }
}
