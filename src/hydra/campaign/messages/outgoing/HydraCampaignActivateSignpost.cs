/*
 * An outgoing message that asks to activate the signpost for one scenario id, sent under the JSON
 * field "scenarioID".
 */
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.progression;
using System;

namespace hydra.campaign.messages.outgoing
{
	[SolnerexJsonMessage(false)]
	public class HydraCampaignActivateSignpost
	{
		[JsonName("scenarioID")]
		public ScenarioID ScenarioID;

		public HydraCampaignActivateSignpost(ScenarioID scenarioID)
		{
			// A null scenario id throws ArgumentNullException, so no message exists without one.
			if (scenarioID == null)
				throw new ArgumentNullException();

			ScenarioID = scenarioID;
		}
	}
}
