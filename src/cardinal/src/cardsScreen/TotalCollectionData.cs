using cardinal.src.cardsScreen.data;
using solnerex.core.data.composition;

namespace cardinal.src.cardsScreen
{
    /// <summary>
    /// The whole collection's stacks, unfiltered, for views that count what the player owns.
    /// </summary>
    public class TotalCollectionData : VersionedDataComponent
    {
        public readonly CollectionStacks Stacks;

        public TotalCollectionData(CollectionStacks stacks)
        {
            Stacks = stacks;
        }

        public override ulong Version
        {
            get { return base.Version + Stacks.Version; }
        }
    }
}
