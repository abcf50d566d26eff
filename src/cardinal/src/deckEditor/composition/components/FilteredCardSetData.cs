using cardinal.src.deckEditor.composition.filters;
using solnerex.core.data.composition;

namespace cardinal.src.deckEditor.composition.components
{
    /// <summary>
    /// One card set of a set filter: whether it is included, and the switch for it.
    /// </summary>
    public class FilteredCardSetData : DataComponent, IVersionedModel
    {
        private readonly CardSetFilter filter;
        public readonly int SetIndex;

        public FilteredCardSetData(CardSetFilter filter, int setIndex)
        {
            this.filter = filter;
            SetIndex = setIndex;
        }

        public bool Included
        {
            get { return filter.IsSelected(SetIndex); }
        }

        public void Toggle(bool isOn)
        {
            filter.SetSelected(SetIndex, isOn);
        }

        public ulong Version
        {
            get { return filter.Version; }
        }
    }
}
