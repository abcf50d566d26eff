// The game server stand-in's play-by-mail games: a friend match request (RequestPBMFriendMatch)
// makes one new game of the asking account and the friends it names, kept in memory for each of
// them, waiting on the asker's first turn; GetPBMGames lists an account's games. No game is run here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class PlayByMail
	{
		private static readonly object gate = new object();
		private static readonly Dictionary<Guid, List<JsonObject>> games = new Dictionary<Guid, List<JsonObject>>();

		/// <summary>Keeps the game a friend match request makes; false for any other message.</summary>
		public static bool Answer(ServerState state, Account account, string name, JsonObject fields)
		{
			if (account == null || name != "RequestPBMFriendMatch")
				return false;
			var players = new[] { account }.Concat((fields["participants"] as JsonArray ?? new JsonArray()).Select(id => state.ForID(Answers.Text(id))).Where(a => a != null)).ToList();
			var game = new JsonObject
			{
				["gameID"] = Guid.NewGuid().ToString(),
				["players"] = new JsonArray(players.Select(p => (JsonNode)new JsonObject { ["accountID"] = p.AccountID.ToString(), ["username"] = p.Username }).ToArray()),
				["currentlyWaitingOnPlayer"] = account.AccountID.ToString(),
				["lastMove"] = 0,
				["gameType"] = "FriendChallenge",
				["expansionGame"] = fields["expansion"]?.GetValueKind() == System.Text.Json.JsonValueKind.True
			};
			lock (gate)
				foreach (var player in players)
				{
					if (!games.ContainsKey(player.AccountID)) games[player.AccountID] = new List<JsonObject>();
					games[player.AccountID].Add(game);
				}
			return true;
		}

		/// <summary>The account's games, as PlayerInGames lists them.</summary>
		public static JsonArray Games(Account account)
		{
			lock (gate)
			{
				List<JsonObject> kept;
				return new JsonArray(account != null && games.TryGetValue(account.AccountID, out kept) ? kept.Select(g => g.DeepClone()).ToArray() : new JsonNode[0]);
			}
		}
	}
}
