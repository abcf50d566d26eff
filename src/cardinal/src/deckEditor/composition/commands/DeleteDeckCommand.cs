using System.Collections;
using solnerex.core.commands;
using solnerex.core.deck;
using solnerex.core.deck.commands;
using hydra.attributes;

namespace cardinal.src.deckEditor.composition.commands
{
    /// <summary>
    /// Deletes a deck on the server by saving it flagged as deleted. A null deck (one never saved)
    /// has nothing stored to delete and succeeds at once.
    /// </summary>
    public class DeleteDeckCommand : Command
    {
        private readonly DeckComponent deck;

        public DeleteDeckCommand(DeckComponent deck)
        {
            this.deck = deck;
        }

        public bool Success { get; private set; }

        protected override IEnumerator execute()
        {
            if (deck == null)
            {
                Success = true;
                yield break;
            }

            var deleted = deck.ToSerializableDeck();
            deleted.Attributes.GetAttribute(HydraAttributes.IsDeleted).Value = true;
            var save = new SaveDeckToServer(deleted);
            yield return save;
            if (save.Success)
            {
                // The local deck takes the server's stored copy, deleted flag included.
                deck.UpdateWith(save.SavedDeck);
                Success = true;
            }
        }
    }
}
