// The game server stand-in's answers for the card game's daily goals: the guild update and the
// quest offer that the daily goals ask for once the account is in. The stand-in holds no quests,
// so each answer carries none.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Hydra
	{
		/// <summary>Adds the reply to a guild update or a quest offer request; false for any other message.</summary>
		public static bool Answer(string name, List<JsonObject> replies)
		{
			if (name == "RequestGuildUpdate")
				replies.Add(Answers.Envelope("GuildQuestDetails", new JsonObject { ["info"] = new JsonArray() }));
			else if (name == "RequestGuildQuestOffer")
				replies.Add(Answers.Envelope("GuildQuestOffer", new JsonObject { ["info"] = new JsonArray() }));
			else
				return false;
			return true;
		}
	}
}
