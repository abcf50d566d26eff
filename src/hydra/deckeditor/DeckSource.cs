using solnerex.core.archetypes;
using hydra.deckeditor.data;

namespace hydra.deckeditor
{
    /// <summary>
    /// The deck's stacks as card items for the deck editor. It remembers the card last moved into
    /// the deck, whose item is the one the list scrolls to.
    /// </summary>
    public class DeckSource : CollectionSource
    {
        private readonly IArchetypeStacks stacks;
        private ArchetypeID lastModified;

        public DeckSource(IArchetypeStacks stacks, params DeckEditFilter[] filters)
            : base(stacks, true, filters ?? new DeckEditFilter[0])
        {
            this.stacks = stacks;
        }

        /// <summary>
        /// The deck's stacks, filters not applied.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<ArchetypeStack> Stacks
        {
            get { return stacks.Stacks; }
        }

        /// <summary>
        /// Marks the card as the last one changed; with burst its stack's burst shows as unread.
        /// </summary>
        public void SetAsModified(ArchetypeID card, bool burst = true)
        {
            lastModified = card;
            if (burst)
            {
                foreach (ArchetypeStack stack in stacks.Stacks)
                {
                    if (stack.Archetype.ArchetypeID == card)
                    {
                        DeckBurst data;
                        if (stack.Composition.TryGetOne(out data))
                        {
                            data.MarkDirty();
                        }
                    }
                }
            }
        }

        protected override int lastModifiedIndex
        {
            get { return lastModified != null ? IndexOf(lastModified) : base.lastModifiedIndex; }
        }
    }
}
