using System.Collections;
using ArchetypeCommands;
using solnerex.core.commands;
using solnerex.core.session;
using solnerex.core.session.commands;

namespace solnerex.core.deck.commands
{
    /// <summary>
    /// Sends the deck to the server and waits for the stored copy. Success is false on a refusal or
    /// a disconnect, and SavedDeck then stays null.
    /// </summary>
    public class SaveDeckToServer : Command
    {
        private readonly SerializableDeck deck;

        public SaveDeckToServer(SerializableDeck deck)
        {
            this.deck = deck;
        }

        public bool Success { get; private set; }

        public SerializableDeck SavedDeck { get; private set; }

        protected override IEnumerator execute()
        {
            var write = new WriteToSessionAndAwaitResponse<DeckSaved, SaveDeckError>(SessionProvider.Find(), new SaveDeck(deck));
            yield return write;
            if (write.ResponseResult == SessionResponseResult.Success)
            {
                SavedDeck = write.SuccessResponse.Deck;
                Success = true;
            }
        }
    }
}
