using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.deck.commands
{
    /// <summary>
    /// The server's answer to GetDecks: every deck of the account, as stored. A failed retrieval
    /// is answered with DeckRetrievalFailed instead.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class DecksRetrieved : NetworkMessageEvent
    {
        [JsonName("decks")]
        public SerializableDeck[] Decks;
    }
}
