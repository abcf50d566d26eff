// The game server stand-in's answer to a request for the account's own rank in a tournament's
// leaderboard: no games are played here, so a logged-in account stands alone, first with no
// points, and a connection with no account has no standing.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Standings
	{
		/// <summary>Adds the reply for a rank request; false for any other message.</summary>
		public static bool Answer(Account account, string name, JsonObject fields, List<JsonObject> replies)
		{
			if (name != "GetPlayerRankAndSurroundingStandings")
				return false;
			var standingMap = new JsonObject();
			if (account != null)
				standingMap["1"] = new JsonObject { ["accountID"] = account.AccountID.ToString(), ["displayName"] = account.Username, ["points"] = 0 };
			replies.Add(Answers.Envelope("AsyncTournamentLeaderboardPlayerRankAndSurroundingStandings", new JsonObject
			{
				["tournamentID"] = Answers.Text(fields["tournamentID"]),
				["standingMap"] = standingMap
			}));
			return true;
		}
	}
}
