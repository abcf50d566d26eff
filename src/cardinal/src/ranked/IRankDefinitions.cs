/*
 * Rank rules: tests a progress value for legendary rank and builds a rank from an optional legend
 * rank and optional progress.
 */
using solnerex.core.wargServer;

namespace cardinal.src.ranked 
{
    public interface IRankDefinitions
    {
        bool IsLegendaryRank(uint rankProgress);
        IRank CalculateRank(uint? legendRank, uint? rankProgress);
    }
}
