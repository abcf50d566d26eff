/*
 * Matches lookup entries on one key: 0 for a legend rank, otherwise the constellation number.
 * Example: a rank in constellation 3 matches only metadata 3.
 */
using solnerex.core.prefabs;

namespace cardinal.src.ranked.renderers
{
    public class RankedRenderMatcher : IMetadataMatcher<uint>
    {
        private readonly uint value;

        public RankedRenderMatcher(IRank rank)
        {
            value = rank.IsLegend ? 0
                : ((ConstellationRank)rank).Constellation;
        }

        bool IMetadataMatcher<uint>.Match(uint metadata)
        {
            return metadata == value;
        }
    }
}
