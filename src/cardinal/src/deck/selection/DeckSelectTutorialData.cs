/*
 * Read-only flags telling the deck select dialog which tutorials to show, set once when
 * DeckSelectModel.Create builds the model.
 */
namespace cardinal.src.deck.selection
{
    using solnerex.core.data.composition;

    public class DeckSelectTutorialData : DataComponent
    {
        public readonly bool ShowDeckModTutorial;

        public readonly bool ShowSecondAvailableDeckTutorial;

        public DeckSelectTutorialData(bool showDeckModTutorial, bool showSecondAvailableDeck)
        {
            ShowDeckModTutorial = showDeckModTutorial;
            ShowSecondAvailableDeckTutorial = showSecondAvailableDeck;
        }
    }
}
