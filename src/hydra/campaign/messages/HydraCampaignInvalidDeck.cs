/*
 * A network message event with no fields; arriving is all it signals.
 */
using core.data.JSON;
using JsonFx.Json;

namespace hydra.campaign.messages
{
	[SolnerexJsonMessage(false)]
	public class HydraCampaignInvalidDeck : NetworkMessageEvent { }
}
