// The game server stand-in's answers to a friend challenge: the challenge goes to the friend's
// connection under a new path, and the friend's acceptance finds both players one new game.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Challenges
	{
		/// <summary>Adds the replies for a challenge message; false for any other message.</summary>
		public static bool Answer(ServerState state, Account account, string name, JsonObject fields, List<JsonObject> replies)
		{
			if (account == null || (name != "RequestMatchWithSpecificClient" && name != "AcceptMatchWithSpecificClient"))
				return false;
			var opponent = state.ForID(Answers.Text(fields["opponentID"]));
			if (name == "RequestMatchWithSpecificClient")
			{
				var path = Guid.NewGuid().ToString();
				deliver(opponent, Answers.Envelope("MatchRequested", new JsonObject { ["path"] = path, ["opponentID"] = account.AccountID.ToString() }));
				replies.Add(Answers.Envelope("MatchRequestSent", new JsonObject { ["path"] = path }));
				return true;
			}
			Func<JsonObject> found = () => Answers.Envelope("MatchFound", new JsonObject
			{
				["gameID"] = Guid.NewGuid().ToString(),
				["players"] = new JsonArray(Answers.Text(fields["opponentID"]), account.AccountID.ToString()),
				["gameOptions"] = new JsonObject()
			});
			var match = found();
			deliver(opponent, match.DeepClone().AsObject());
			replies.Add(match);
			return true;
		}

		private static void deliver(Account to, JsonObject message)
		{
			// The friend's connection may have closed since it logged in.
			try { if (to != null && to.Deliver != null) to.Deliver(message); }
			catch (Exception) {}
		}
	}
}
