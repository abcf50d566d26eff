/*
 * An incoming message naming the scenario whose decks could not be retrieved, read from the JSON
 * field "scenarioID".
 */
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.progression;

namespace hydra.campaign.messages.incoming
{
	[SolnerexJsonMessage(false)]
	public class ErrorRetrievingDecksForNode : NetworkMessageEvent
	{
		[JsonName("scenarioID")]
		public ScenarioID ScenarioID;
	}
}
