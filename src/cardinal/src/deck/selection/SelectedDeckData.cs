/*
 * Deck selection that refuses decks whose DeckValidationData is Locked, both at construction and
 * on later selection. It also carries one-way flags asking the caller to edit or play.
 */
using solnerex.core;
using solnerex.core.data;
using solnerex.core.deck;

namespace cardinal.src.deck.selection
{
    public class SelectedDeckData : SelectedData<DeckComponent>
    {
        /// <summary>
        /// A locked starting deck becomes no selection instead.
        /// </summary>
        public SelectedDeckData(DeckComponent initialSelection) :
            base(initialSelection != null && initialSelection.GetOne<DeckValidationData>().Locked ? null : initialSelection)
        {
        }

        public bool EditRequested { get; private set; }

        public bool NewDeckBuildRequested { get; private set; }

        public bool PlayRequested { get; private set; }

        /// <summary>
        /// Sets both flags; nothing shown here resets them, and a later call overwrites
        /// NewDeckBuildRequested.
        /// </summary>
        public void RequestEdit(bool newDeckBuild)
        {
            EditRequested = true;
            NewDeckBuildRequested = newDeckBuild;
        }

        public void RequestPlay()
        {
            PlayRequested = true;
        }

        protected override void setSelected(DeckComponent value)
        {
            // A locked deck is ignored and the previous selection stays; null clears the
            // selection.
            if (value == null || !value.GetOne<DeckValidationData>().Locked)
            {
                base.setSelected(value);
            }
        }
    }
}
