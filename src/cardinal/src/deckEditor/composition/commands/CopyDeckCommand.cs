using System.Collections;
using cardinal.src.deck;
using solnerex.core.commands;
using solnerex.core.deck;
using solnerex.core.deck.commands;

namespace cardinal.src.deckEditor.composition.commands
{
    /// <summary>
    /// Saves a copy of a deck as a new deck under a unique name, and adds the server's stored copy
    /// to the decks. An ID that no deck has copies nothing.
    /// </summary>
    public class CopyDeckCommand : Command
    {
        private readonly DeckID deckID;

        public CopyDeckCommand(DeckID deckID)
        {
            this.deckID = deckID;
        }

        public DeckComponent Copy { get; private set; }

        protected override IEnumerator execute()
        {
            var decks = Decks.Find();
            DeckComponent original;
            if (deckID == null || !decks.All.TryGetValue(deckID, out original))
            {
                yield break;
            }

            var copy = original.ToSerializableDeck();
            // No ID makes the server store it as a new deck.
            copy.DeckID = null;
            copy.Name = new DeckNameUniquifier(decks).Uniquify(original.Name);
            var save = new SaveDeckToServer(copy);
            yield return save;
            if (save.Success)
            {
                Copy = decks.Create(save.SavedDeck);
            }
        }
    }
}
