// The game server stand-in's answer to whether the account can claim a tournament's leaderboard
// rewards: it took part when it joined the tournament on this connection; no games are played and
// no tournament ends here, so there is never a reward to claim.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Modes
	{
		/// <summary>Adds the reply for a leaderboard reward query; false for any other message.</summary>
		public static bool Answer(List<string> joinedTournaments, string name, JsonObject fields, List<JsonObject> replies)
		{
			if (name != "GetCanClaimLeaderboardRewardsForTournament")
				return false;
			var tournament = Answers.Text(fields["tournamentID"]);
			replies.Add(Answers.Envelope("CanClaimLeaderboardRewardsForTournament", new JsonObject
			{
				["tournamentID"] = tournament,
				["hasParticipated"] = joinedTournaments.Contains(tournament),
				["claimAvailable"] = false,
				["availableIn"] = 0
			}));
			return true;
		}
	}
}
