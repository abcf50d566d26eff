using solnerex.core.data.composition;
using solnerex.core.deck;

namespace cardinal.src.cardsScreen.data
{
    /// <summary>
    /// The ID of the deck that a dialog's data is about; null for a deck not yet saved.
    /// </summary>
    public class DeckIDComponent : DataComponent
    {
        public readonly DeckID DeckID;

        public DeckIDComponent(DeckID deckID)
        {
            DeckID = deckID;
        }
    }
}
