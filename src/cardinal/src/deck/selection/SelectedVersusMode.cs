/*
 * Versioned state for the versus choice: whether ranked is chosen, whether ranked and casual are
 * allowed, the player's current rank and the deck select mode. Each property setter marks the
 * component dirty only when the new value differs, so subscribers redraw only on real changes. The
 * constructor sets the fields directly without marking dirty.
 */
using cardinal.src.ranked;
using solnerex.core.data.composition;

namespace cardinal.src.deck.selection
{
    public class SelectedVersusMode : VersionedDataComponent
    {
        private bool isRanked;
        private bool allowRanked;
        private bool allowCasual;
        private IRank currentRank;
        private DeckSelectModel.Modes mode;

        /// <summary>
        /// The parameter order differs from the field order: currentRank comes before allowCasual,
        /// and mode defaults to Casual.
        /// </summary>
        public SelectedVersusMode(bool isRanked, bool allowRanked, IRank currentRank, bool allowCasual, DeckSelectModel.Modes mode = DeckSelectModel.Modes.Casual)
        {
            this.allowRanked = allowRanked;
            this.isRanked = isRanked;
            this.currentRank = currentRank;
            this.allowCasual = allowCasual;
            this.mode = mode;
        }

        public bool IsRanked
        {
            get { return isRanked; }
            set
            {
                if (isRanked != value)
                {
                    isRanked = value;
                    markDirty();
                }
            }
        }

        public bool AllowRanked
        {
            get { return allowRanked; }
            set
            {
                if (allowRanked != value)
                {
                    allowRanked = value;
                    markDirty();
                }
            }
        }

        public bool AllowCasual
        {
            get { return allowCasual; }
            set
            {
                if (allowCasual != value)
                {
                    allowCasual = value;
                    markDirty();
                }
            }
        }

        public IRank CurrentRank
        {
            get { return currentRank; }
            set
            {
                // IRank is an interface, so this is a reference comparison; a different rank
                // object with equal contents still marks dirty.
                if (this.currentRank != value)
                {
                    currentRank = value;
                    markDirty();
                }
            }
        }

        public DeckSelectModel.Modes Mode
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
