/*
 * JSON shape for season-end rewards: gold and soul gem amounts plus the previous progression and
 * legend rank.
 */
using JsonFx.Json;

namespace cardinal.src.ranked.messages
{
    public class RankedRewardsDef
    {
        [JsonName("gold")]
        public int Gold;

        [JsonName("soulGems")]
        public int SoulGems;

        [JsonName("prevProgression")]
        public uint PrevProgression;

        [JsonName("prevLegendRank")]
        public uint PrevLegendRank;
    }
}
