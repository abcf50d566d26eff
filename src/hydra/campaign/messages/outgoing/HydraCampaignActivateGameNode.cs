/*
 * An outgoing request to activate a game node, carrying the scenario id, a deck and string match
 * options under their JSON names.
 */
using solnerex.core.matchmaking;
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.progression;
using solnerex.core.deck;

using System;
using System.Collections.Generic;

namespace hydra.campaign.messages.outgoing
{
	[SolnerexJsonMessage(false)]
	public class HydraCampaignActivateGameNode : IWargRequest
	{
		[JsonName("scenarioID")]
		public ScenarioID ScenarioID;

		[JsonName("deck")]
		public SerializableDeck Deck;

		[JsonName("matchOptions")]
		public Dictionary<string, string> MatchOptions;

		public HydraCampaignActivateGameNode(ScenarioID scenarioID, SerializableDeck deck, Dictionary<string, string> matchOptions)
		{
			// The scenario id is required. The deck may be null, and a null options map is
			// replaced by an empty one.
			if (scenarioID == null)
				throw new ArgumentNullException();

			ScenarioID = scenarioID;
			Deck = deck;
			MatchOptions = matchOptions ?? new Dictionary<string, string>();
		}
	}
}
