using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.deck.commands
{
    /// <summary>
    /// The server's answer to SaveDeck: the deck as stored, with its ID (a new deck gets one here).
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class DeckSaved : NetworkMessageEvent
    {
        [JsonName("deck")]
        public SerializableDeck Deck;
    }
}
