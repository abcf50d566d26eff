/*
 * Holds a non-legend rank: a constellation index, the current stars and that constellation's star
 * range.
 */
using System;

namespace cardinal.src.ranked
{
    public struct ConstellationRank : IRank
    {
        public uint Constellation;
        public Int32 Stars;
        public Int32 MaxStars;
        public Int32 MinStars;

        bool IRank.IsLegend
        {
            get { return false; }
        }
    }
}
