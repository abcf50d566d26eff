/*
 * JSON shape for a rank change: the progression before and after, the cached legend rank and the
 * new legend rank, each of which may be absent.
 */
using core.data.JSON;
using JsonFx.Json;
using System;

namespace cardinal.src.ranked.messages
{
    public class RankDelta
    {
        [JsonName("oldProgression")]
        public Nullable<uint> OldProgression;

        [JsonName("cachedLegendRank")]
        public Nullable<uint> CachedLegendRank;

        [JsonName("newProgression")]
        public Nullable<uint> NewProgression;

        [JsonName("newLegendRank")]
        public Nullable<uint> NewLegendRank;
    }

   
}
