// The game server stand-in's answers for the login and profile screens: the legal documents of a
// country (the stand-in has one, the licence agreement, whatever the country or locale), and the
// profile of a known account, with its name and nothing played, won or collected yet; a chosen
// avatar is acknowledged; a guest account links to a name and password.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Login
	{
		/// <summary>Adds the reply for a link, legal documents, avatar or profile request; false for any other message.</summary>
		public static bool Answer(ServerState state, Account account, string name, JsonObject fields, List<JsonObject> replies)
		{
			switch (name)
			{
				case "LinkToBEAMAccount":
					// The session's (guest) account takes the name; an empty name or password is refused.
					string username = Answers.Text(fields["username"]), password = Answers.Text(fields["password"]);
					if (account == null || string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
					{
						replies.Add(Answers.Envelope("AuthenticationFailed", new JsonObject { ["reason"] = "login.invalidCredentials" }));
						return true;
					}
					string oldName = account.Username;
					account.Username = username;
					replies.Add(Answers.Envelope("BEAMAccountLinked", new JsonObject { ["username"] = oldName, ["password"] = username }));
					return true;
				case "GetAllLegalDocs":
					replies.Add(Answers.Envelope("RequiredLegalDocs", new JsonObject
					{
						["legalDocs"] = new JsonArray(new JsonObject { ["id"] = 1, ["docType"] = "EULA", ["fullName"] = "End User Licence Agreement", ["url"] = "about:blank" })
					}));
					return true;
				case "SelectAvatar":
					replies.Add(Answers.Envelope("AvatarSelected", new JsonObject()));
					return true;
				case "GetProfile":
					var id = Answers.Text(fields["id"]);
					var owner = state.ForID(id);
					if (owner == null) return true;
					replies.Add(Answers.Envelope("Profile", new JsonObject
					{
						["accountID"] = id,
						["avatar"] = new JsonObject { ["username"] = owner.Username },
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
