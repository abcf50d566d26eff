using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.data.providers;
using solnerex.core.deck;
using hydra.deckbuilder;
using hydra.deckeditor;

namespace cardinal.src.cardsScreen
{
    /// <summary>
    /// The collection deck editor the cards scene uses for its deck list's info dialog and saves,
    /// with the default deck rules as its validator.
    /// </summary>
    public class EditDeckFromCardsScene : EditDeckFromCollection
    {
        public new readonly IDeckValidator Validator;

        public EditDeckFromCardsScene()
            : base(Finder.FindOrThrow<Archetypes>(), DataProvider.Get<Collection>(), DeckConstants.Default, null, null, Finder.FindOrThrow<Decks>())
        {
            Validator = new DefaultDeckValidator(DeckConstants.Default, this, Finder.FindOrThrow<HydraSessionOptions>());
        }
    }
}
