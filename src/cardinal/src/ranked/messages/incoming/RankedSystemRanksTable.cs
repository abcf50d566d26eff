/*
 * Server message with the rank definitions: rank details, the index-to-progression map, the first
 * serpent rank, the next rollover time and an optional preview start.
 */
using core.data.JSON;
using JsonFx.Json;
using System;
using System.Collections.Generic;
using solnerex.core.wargServer;

namespace cardinal.src.ranked.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class RankedSystemRanksTable : NetworkMessageEvent
    {
        [JsonName("ranks")]
        public List<RankDetails> rankDetails;

        /// <summary>
        /// RankDefinition reads key 0 of this map as the legend threshold.
        /// </summary>
        [JsonName("map")]
        public Dictionary<uint, uint> Map;

        [JsonName("firstSerpentRank")]
        public uint FirstSerpentRank;

        [JsonName("nextRollover")]
        public WargTime nextRollover;

        [JsonName("previewPeriodStart")]
        public Nullable<WargTime> previewPeriodStart;
    }

    
}
