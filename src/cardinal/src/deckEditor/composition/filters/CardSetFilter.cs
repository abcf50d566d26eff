using cardinal.deckEditor.composition.renderer;
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using hydra.deckeditor.data;

namespace cardinal.src.deckEditor.composition.filters
{
    /// <summary>
    /// Filters cards by card set number. SetList holds the sets the collection has; an empty
    /// selection matches every card.
    /// </summary>
    public class CardSetFilter : EnumFilter<int>
    {
        private readonly CollectionSetList setList;

        public CardSetFilter(Archetypes archetypes)
        {
            setList = new CollectionSetList(archetypes);
        }

        public ReadOnlyVersionedList<int> SetList
        {
            get { return setList; }
        }

        /// <summary>
        /// With a selection, cards without a set number never match.
        /// </summary>
        public override bool Matches(IDataComposition card)
        {
            bool matches = true;

            if (this.Count > 0)
            {
                HydraCardSetData setData;
                matches = card.TryGetOne(out setData) && setData.CardSet != null &&
                          this.IsSelected(setData.CardSet.Value);
            }

            return matches;
        }

        /// <summary>
        /// Adds the set list's version, so new sets in the collection change this filter too.
        /// </summary>
        public override ulong Version
        {
            get { return base.Version + setList.Version; }
        }
    }
}
