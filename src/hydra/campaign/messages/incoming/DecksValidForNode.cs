/*
 * An incoming message that gives, for one scenario, a validation result for each deck id, read
 * from the JSON fields "scenarioID" and "deckResults".
 */
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.progression;
using solnerex.core.deck;
using System.Collections.Generic;

namespace hydra.campaign.messages.incoming
{
	[SolnerexJsonMessage(false)]
	public class DecksValidForNode : NetworkMessageEvent 
	{
		[JsonName("scenarioID")]
		public ScenarioID ScenarioID;

		[JsonName("deckResults")]
		public Dictionary<DeckID, DeckValidationResult> DeckResults;
	}
}
