/*
 * Legend-tier rank that holds only the legend position number; IsLegend is always true.
 */
namespace cardinal.src.ranked
{
    public class LegendaryRank : IRank
    {
        public readonly uint LegendRank;

        public LegendaryRank(uint legendRank)
        {
            LegendRank = legendRank;
        }

        bool IRank.IsLegend
        {
            get { return true; }
        }
    }
}
