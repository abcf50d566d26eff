/*
 * A JSON message for one rank: its number, the minimum progress that reaches it, and its rewards,
 * bound by the JsonName keys.
 */
namespace cardinal.src.ranked.messages.incoming
{
    using core.data.JSON;
    using solnerex.core.products;
    using JsonFx.Json;
    using System.Collections.Generic;

    [SolnerexJsonMessage(false)]
    public class RankDetails
	{
        [JsonName("rankNum")]
        public int rankNum;

        [JsonName("minProgressToAchieve")]
        public int minProgressToAchieve;

        [JsonName("rewards")]
        public List<RewardDefinition> rewards;
        
    }
}
