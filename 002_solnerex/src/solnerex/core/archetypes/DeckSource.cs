using hydra.deckeditor;
using hydra.deckeditor.data;

namespace solnerex.core.archetypes
{
    /// <summary>
    /// The stacks of a deck being edited, sorted, as card items for the deck editor; it remembers
    /// the card last put in.
    /// </summary>
    public class DeckSource : CollectionSource
    {
        private ArchetypeID lastModified;

        public DeckSource(IArchetypeStacks deck, params DeckEditFilter[] filters)
            : base(deck, true, filters ?? new DeckEditFilter[0])
        {
        }

        /// <summary>
        /// Marks the card as the last one changed; remember also makes it the remembered card,
        /// the one the editor's pages turn to.
        /// </summary>
        public void SetAsModified(ArchetypeID card, bool remember = false)
        {
            lastModified = card;
            if (remember)
            {
                RememberedArchetype = card;
            }
        }

        protected override int lastModifiedIndex
        {
            get { return lastModified == null ? -1 : IndexOf(lastModified); }
        }
    }
}
