// The game server stand-in's answers about decks: a saved deck comes back as stored (a new deck,
// sent without an ID or with the empty one, gets a new ID) and is kept for the account until it is
// saved as deleted (attribute 10130 true); GetDecks answers with the decks kept. The level-perk
// schedules are answered with none, since the stand-in holds no card progression.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Decks
	{
		/// <summary>The decks kept, by account (Guid.Empty before login), then by deck ID.</summary>
		private static readonly Dictionary<Guid, Dictionary<string, JsonObject>> kept = new Dictionary<Guid, Dictionary<string, JsonObject>>();

		/// <summary>Adds the replies for a deck message; false for any other message.</summary>
		public static bool Answer(Account account, string name, JsonObject fields, List<JsonObject> replies)
		{
			if (name == "GetAllLevelPerkSchedules")
			{
				replies.Add(Answers.Envelope("AllLevelPerkSchedules", new JsonObject { ["schedules"] = new JsonArray() }));
				return true;
			}
			var owner = account == null ? Guid.Empty : account.AccountID;
			if (name == "GetDecks")
			{
				var list = new JsonArray();
				lock (kept)
					if (kept.ContainsKey(owner))
						foreach (var stored in kept[owner].Values)
							list.Add(stored.DeepClone());
				replies.Add(Answers.Envelope("DecksRetrieved", new JsonObject { ["decks"] = list }));
				return true;
			}
			if (name != "SaveDeck")
				return false;
			var deck = (fields["deck"] as JsonObject ?? new JsonObject()).DeepClone().AsObject();
			Guid id;
			if (!Guid.TryParse(Answers.Text(deck["deckID"]), out id) || id == Guid.Empty)
				deck["deckID"] = Guid.NewGuid().ToString();
			lock (kept)
			{
				if (!kept.ContainsKey(owner))
					kept[owner] = new Dictionary<string, JsonObject>();
				if (deleted(deck))
					kept[owner].Remove(Answers.Text(deck["deckID"]));
				else
					kept[owner][Answers.Text(deck["deckID"])] = deck.DeepClone().AsObject();
			}
			replies.Add(Answers.Envelope("DeckSaved", new JsonObject { ["deck"] = deck }));
			return true;
		}

		private static bool deleted(JsonObject deck)
		{
			var attributes = deck["attributes"] as JsonArray;
			if (attributes != null)
				foreach (var attribute in attributes)
				{
					var value = attribute?["value"] as JsonValue;
					bool flag;
					if (attribute?["name"]?.ToString() == "10130" && value != null && value.TryGetValue(out flag) && flag)
						return true;
				}
			return false;
		}
	}
}
