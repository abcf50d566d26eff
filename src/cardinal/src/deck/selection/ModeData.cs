/*
 * Versioned holder for the deck-select mode; only assigning a different mode marks the component
 * dirty, so rewriting the same value leaves the version unchanged.
 */
using solnerex.core.data.composition;


namespace cardinal.src.deck.selection
{
    public class ModeData : VersionedDataComponent
    {
        DeckSelectMode mode;

        public ModeData(DeckSelectMode mode)
        {
            this.mode = mode;
        }

        public DeckSelectMode Mode
        {
            get { return mode; }
            set
            {
                if (mode != value)
                {
                    mode = value;
                    markDirty();
                }
            }
        }
    }
}
