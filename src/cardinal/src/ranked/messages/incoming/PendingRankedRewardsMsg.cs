/*
 * Server message carrying pending ranked rewards; ClaimRankedRewards waits for it and reads its
 * reward list.
 */
using core.data.JSON;
using solnerex.core.products;
using JsonFx.Json;
using System.Collections.Generic;

namespace cardinal.src.ranked.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class PendingRankedRewardsMsg : NetworkMessageEvent
    {
        [JsonName("rewards")]
        public List<RewardDefinition> Rewards;
    }
}
