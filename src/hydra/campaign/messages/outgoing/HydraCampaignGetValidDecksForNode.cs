/*
 * An outgoing message that asks which decks are valid for one scenario id, sent under the JSON
 * field "scenarioID".
 */
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.progression;
using System;

namespace hydra.campaign.messages.outgoing
{
	[SolnerexJsonMessage(false)]
	public class HydraCampaignGetValidDecksForNode
	{
		[JsonName("scenarioID")]
		public ScenarioID ScenarioID;

		public HydraCampaignGetValidDecksForNode(ScenarioID scenarioID)
		{
			// A null scenario id throws ArgumentNullException, so no request exists without one.
			if (scenarioID == null)
				throw new ArgumentNullException();

			ScenarioID = scenarioID;
		}
	}
}
