// The game server stand-in's answers about decks: a saved deck comes back as stored (a new deck,
// sent without an ID or with the empty one, gets a new ID), and the level-perk schedules are
// answered with none, since the stand-in holds no card progression.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Decks
	{
		/// <summary>Adds the replies for a deck message; false for any other message.</summary>
		public static bool Answer(Account account, string name, JsonObject fields, List<JsonObject> replies)
		{
			if (name == "GetAllLevelPerkSchedules")
			{
				replies.Add(Answers.Envelope("AllLevelPerkSchedules", new JsonObject { ["schedules"] = new JsonArray() }));
				return true;
			}
			if (name != "SaveDeck")
				return false;
			var deck = (fields["deck"] as JsonObject ?? new JsonObject()).DeepClone().AsObject();
			Guid id;
			if (!Guid.TryParse(Answers.Text(deck["deckID"]), out id) || id == Guid.Empty)
				deck["deckID"] = Guid.NewGuid().ToString();
			replies.Add(Answers.Envelope("DeckSaved", new JsonObject { ["deck"] = deck }));
			return true;
		}
	}
}
