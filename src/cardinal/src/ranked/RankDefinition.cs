/*
 * Turns a progression number into a rank using a table that maps each rank index to the
 * progression needed to reach it. Index 0 holds the legend threshold and higher indices are
 * constellations. Star counts come from the gap to the next lower index. The table can be written
 * as JSON under the app data path and read back, which RankedTester relies on offline.
 */
using solnerex.core.wargServer;
using cardinal.src.ranked.messages.incoming;
using core.data.JSON;
using solnerex.core;
using solnerex.core.util;
using System;
using System.Collections.Generic;
using System.IO;

namespace cardinal.src.ranked
{
    public class RankDefinition : IRankDefinitions
    {
        private static string FILEPATH = Paths.AppDataPath("rankDefinition.txt");
        private readonly ReadOnlyDictionary<uint, uint> rankTable;
        private readonly uint firstSerpentRank;
        private readonly WargTime nextRollover;

        public RankDefinition(List<RankDetails> ranks, IDictionary<uint, uint> rankTable, uint firstSerpentRank, WargTime nextRollover)
        {
            this.rankTable = new ReadOnlyDictionary<uint, uint>(new Dictionary<uint, uint>(rankTable));
            this.firstSerpentRank = firstSerpentRank;
            this.nextRollover = nextRollover;
        }

        public void ToFile()
        {
            RankedSystemRanksTable def = new RankedSystemRanksTable
            {
                FirstSerpentRank = firstSerpentRank,
                Map = new Dictionary<uint, uint>(rankTable),
                nextRollover = nextRollover
            };
            using(StreamWriter writer = new StreamWriter(FILEPATH))
            {
                JSON.WriteToStream(def, writer, true);
            }
        }

        public static RankDefinition FromFile()
        {
            RankedSystemRanksTable def = JSON.Deserialize<RankedSystemRanksTable>(File.ReadAllText(FILEPATH));
            return new RankDefinition(def.rankDetails, def.Map, def.FirstSerpentRank, def.nextRollover);
        }

        public bool IsLegendaryRank(uint rankProgress)
        {
            // Progression at or above the threshold stored under key 0 counts as legend.
            return rankProgress >= rankTable[0];
        }

        public ConstellationRank GetConstellationRank(uint rankProgress)
        {
            ConstellationRank rank = new ConstellationRank();

            // Keys are read as 0..Count-1, so they must run contiguously from 0. With thresholds
            // that fall as the index rises, the first match is the highest rank reached. If
            // nothing matches, the default struct with all fields zero is returned.
            for (uint i = 0; i < rankTable.Count; i++)
            {
                uint amount = rankTable[i];
                if (rankProgress >= amount)
                {
                    rank.Constellation = i;
                    if (i == 0)
                    {
                        rank.Stars = Int32.MaxValue;
                        rank.MaxStars = Int32.MaxValue;
                        rank.MinStars = Int32.MaxValue;
                    }
                    else
                    {   
                        // Example with table {0:100, 1:90, 2:80} and firstSerpentRank 1. Progress
                        // 92 gives constellation 1, MinStars -1, Stars 2-1=1 and MaxStars 10-1=9.
                        // Progress 85 gives constellation 2, MinStars 1, Stars 5+1=6 and MaxStars
                        // 10+1=11.
                        if (i <= firstSerpentRank)
                        {
                            rank.MinStars = -1;
                        }
                        else
                        {
                            rank.MinStars = 1;
                        }

                        rank.Stars = Convert.ToInt32(rankProgress - amount) + rank.MinStars;
                        rank.MaxStars = Convert.ToInt32(rankTable[i - 1] - amount) + rank.MinStars;
                    }
                    break;
                }
            }

            return rank;
        }

        public IRank CalculateRank(uint? legendRank, uint? rankProgress)
        {
            IRank result;
            if (rankProgress == null)
            {
                result = null;
            }
            else if (legendRank != null && (legendRank.Value > 0 || IsLegendaryRank(rankProgress.Value)))
            {
                result = new LegendaryRank(legendRank.Value);
            }
            else
            {
                result = GetConstellationRank(rankProgress.Value);
            }

            return result;
        }
    }
}
