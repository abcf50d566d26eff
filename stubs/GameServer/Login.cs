// The game server stand-in's answers for the login and profile screens: the legal documents of a
// country (the stand-in has one, the licence agreement, whatever the country or locale), and the
// profile of a known account, with its name and nothing played, won or collected yet.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Login
	{
		/// <summary>Adds the reply for a legal documents or profile request; false for any other message.</summary>
		public static bool Answer(ServerState state, string name, JsonObject fields, List<JsonObject> replies)
		{
			switch (name)
			{
				case "GetAllLegalDocs":
					replies.Add(Answers.Envelope("RequiredLegalDocs", new JsonObject
					{
						["legalDocs"] = new JsonArray(new JsonObject { ["id"] = 1, ["docType"] = "EULA", ["fullName"] = "End User Licence Agreement", ["url"] = "about:blank" })
					}));
					return true;
				case "GetProfile":
					var id = Answers.Text(fields["id"]);
					var account = state.ForID(id);
					if (account == null) return true;
					replies.Add(Answers.Envelope("Profile", new JsonObject
					{
						["accountID"] = id,
						["avatar"] = new JsonObject { ["username"] = account.Username },
						["titles"] = new JsonArray(),
						["stats"] = new JsonArray(),
						["guildQuests"] = new JsonArray(),
						["matchHistory"] = new JsonArray()
					}));
					return true;
			}
			return false;
		}
	}
}
