// The game server stand-in's answers to the board game's leaderboard and scoreboard queries: no
// games are scored here, so a logged-in account stands alone on every board, first with no points,
// wherever the query reaches it (a page past the first, or a list of accounts without it, is
// empty); a connection with no account has its query refused.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Zen
	{
		/// <summary>Adds the reply to a leaderboard or scoreboard query; false for any other message.</summary>
		public static bool Answer(Account account, string name, JsonObject fields, List<JsonObject> replies)
		{
			if (name != "GetScoreboard" && name != "GetLeaderBoardRankings" && name != "GetUserRankingView" && name != "GetFriendRanks")
				return false;
			if (account == null)
			{
				replies.Add(Answers.Envelope("LeaderBoardQueryFailed", new JsonObject { ["reason"] = "not logged in" }));
				return true;
			}
			if (name == "GetScoreboard")
			{
				var scores = new JsonArray();
				if (number(fields["offset"]) == 0 && number(fields["count"]) > 0 && reaches(account, fields["accountIDs"]))
					scores.Add(new JsonObject { ["rank"] = 1, ["screenname"] = account.Username, ["score"] = 0 });
				replies.Add(Answers.Envelope("Scoreboard", new JsonObject { ["requestID"] = number(fields["requestID"]), ["scores"] = scores }));
				return true;
			}
			var boards = name == "GetFriendRanks" ? new[] { Answers.Text(fields["boardName"]) } : (fields["boardNames"] as JsonArray ?? new JsonArray()).Select(Answers.Text).ToArray();
			bool listed = name == "GetFriendRanks" ? reaches(account, fields["friends"] ?? new JsonArray()) : name == "GetUserRankingView" || number(fields["count"]) > 0;
			var entries = new JsonObject();
			foreach (var board in boards.Where(b => b != null))
			{
				var line = new JsonArray();
				if (listed)
					line.Add(new JsonObject { ["accountID"] = account.AccountID.ToString(), ["username"] = account.Username, ["rank"] = 1, ["score"] = 0 });
				entries[board] = line;
			}
			replies.Add(Answers.Envelope(name == "GetUserRankingView" ? "LeaderBoardUserRankings" : "LeaderBoardRankings", new JsonObject { ["entries"] = entries }));
			return true;
		}

		/// <summary>Whether a query limited to the listed accounts (none listed: all) reaches this one.</summary>
		private static bool reaches(Account account, JsonNode listed)
		{
			var accounts = listed as JsonArray;
			return accounts == null || accounts.Any(a => string.Equals(Answers.Text(a), account.AccountID.ToString(), StringComparison.OrdinalIgnoreCase));
		}

		private static int number(JsonNode node)
		{
			int value;
			return node == null ? 0 : int.TryParse(node.ToString(), out value) ? value : 0;
		}
	}
}
