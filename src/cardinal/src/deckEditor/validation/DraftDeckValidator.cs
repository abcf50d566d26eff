/*
 * Validates draft decks. Adds always pass, removals and saves always fail with no message, and no
 * card is ever at its maximum. The minimum count is the picks made so far plus the picks still
 * remaining, and the color maximum comes from the default deck constants.
 */
using solnerex.core.deck;
using solnerex.core.archetypes;
using solnerex.core.localization;
using hydra.deckbuilder;
using cardinal.adventure;

namespace cardinal.src.deckEditor.validation
{
    public class DraftDeckValidator : IDeckValidator
    {
        private readonly AdventureModel adventureModel;
        private readonly DeckConstants constants;
        /// <summary>
        /// Keeps the last computed minimum for use when the picking model is gone; it stays zero if
        /// no picking model was ever seen.
        /// </summary>
        private int lastMinimum;

        public DraftDeckValidator(AdventureModel adventureModel)
        {
            this.adventureModel = adventureModel;
            this.constants = DeckConstants.Default;
        }

        public bool CardMaxInDeck(ArchetypeComponent archetype)
        {
            return false;
        }

        public bool IsAddValid(ArchetypeComponent archetype, out LocalizedString failure)
        {
            failure = null;
            return true;
        }

        public bool IsRemoveValid(ArchetypeComponent archetype, out LocalizedString failure)
        {
            failure = null;
            return false;
        }

        public bool IsSaveValid(out LocalizedString failure)
        {
            failure = null;
            return false;
        }

        public bool DeckMeetsMinimumCount()
        {
            // Previous picks are compared with a minimum that includes them, so while a picking
            // model exists this holds only when no picks remain.
            return adventureModel.Collection.PreviousPicks.Count >= DeckCountMinimum();
        }

        public int DeckCountMinimum()
        {
            // For example, 12 previous picks and 18 remaining give a minimum of 30.
            if (adventureModel.PickingModel != null) //picking model may be null when user leaves page on on individual deck page. 
                lastMinimum = adventureModel.Collection.PreviousPicks.Count + adventureModel.PickingModel.RemainingPicks;
            return lastMinimum;
        }

        public int DeckColorMaximum()
        {
            return constants.MaxDeckColors;
        }
    }
}
