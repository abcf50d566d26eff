/*
 * Decides whether finishing the deck is offered: only when at least one color is chosen and the
 * validator says the deck is still below its minimum count.
 */
using cardinal.data;
using solnerex.core.data.composition;

namespace hydra.deckeditor.data
{
    public class FinishDeckData : VersionedDataComponent
    {
        private readonly ColorsData colors;
        private readonly ArchetypeStacks stacks;
        private readonly IDeckValidator validator;
        private bool enabled;
        private ulong cached;

        public FinishDeckData(ColorsData colors, ArchetypeStacks stacks, IDeckValidator validator)
        {
            this.colors = colors;
            this.stacks = stacks;
            this.validator = validator;
        }

        public bool Enabled
        {
            get
            {
                updateEnabled();
                return enabled;
            }
        }

        private void updateEnabled()
        {
            // The result is recomputed only when the summed colors and stacks versions differ from
            // the cached sum, and markDirty fires only when the answer flips. For example, with
            // the deck under its minimum, choosing the first color flips the answer from false to
            // true.
            ulong version = colors.Version + stacks.Version;
            if (cached != version)
            {
                cached = version;

                bool newValue = colors.Count > 0 && !validator.DeckMeetsMinimumCount();

                if (enabled != newValue)
                {
                    enabled = newValue;

                    markDirty();
                }
            }
        }
    }
}
