/*
 * A network message event that carries the reward definitions read from the JSON field "rewards".
 */
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.products;

namespace hydra.campaign.messages
{
	[SolnerexJsonMessage(false)]
	public class HydraCampaignSignpostRewards : NetworkMessageEvent
	{
		[JsonName("rewards")]
		public RewardDefinition[] Rewards;
	}
}
