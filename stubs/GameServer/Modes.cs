// The game server stand-in's answers for the game modes. Whether the account can claim a
// tournament's leaderboard rewards: it took part when it joined the tournament on this connection;
// no games are played and no tournament ends here, so there is never a reward to claim. A draft
// pick or colour choice: the stand-in holds no drafts, so every one is refused for the draft the client named.
// A tournament reward claim: no run of a tournament ends here, so the claim is refused.
// A game of a tournament run is queued like any match request. A play-by-mail turn: the game the
// client named is found at once, as a match with no options (the play-by-mail kind). A story
// choice: the stand-in holds no scenarios, so no choice is on offer and every one is refused.
// A seen movie node (signpost): the stand-in holds no scenarios, so the diff it answers names none.
// A draft's reward claim: the stand-in holds no drafts or rewards, so it ends the draft the client named.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Modes
	{
		/// <summary>Adds the reply for a leaderboard reward query, a reward claim, a seen movie node, a draft's reward claim, a draft pick, a run's game, a play-by-mail turn or a story choice; false for any other message.</summary>
		public static bool Answer(List<string> joinedTournaments, string name, JsonObject fields, List<JsonObject> replies)
		{
			if (name == "DraftSelection" || name == "AdventureModeColorSelection")
			{
				replies.Add(Answers.Envelope("DraftError", new JsonObject { ["instanceID"] = fields["instanceID"]?.DeepClone(), ["error"] = "draft.error.noDraft" }));
				return true;
			}
			if (name == "HydraCampaignActivateSignpost")
			{
				replies.Add(Answers.Envelope("ScenarioDiff", new JsonObject { ["scenarios"] = new JsonArray() }));
				return true;
			}
			if (name == "ClaimDraftRewards")
			{
				replies.Add(Answers.Envelope("DraftEnded", new JsonObject { ["instanceID"] = fields["instanceID"]?.DeepClone() }));
				return true;
			}
			if (name == "StartAsyncTournamentGame")
			{
				replies.Add(Answers.Envelope("MatchQueueEntered", new JsonObject()));
				return true;
			}
			if (name == "PlayPBMTurn")
			{
				replies.Add(Answers.Envelope("MatchFound", new JsonObject { ["gameID"] = fields["gameID"]?.DeepClone(), ["players"] = new JsonArray(), ["gameOptions"] = new JsonObject() }));
				return true;
			}
			if (name == "CampaignChoice")
			{
				replies.Add(Answers.Envelope("CampaignChoiceInvalid", new JsonObject()));
				return true;
			}
			if (name == "ClaimAsyncTournamentReward")
			{
				replies.Add(Answers.Envelope("ClaimAsyncTournamentRewardError", new JsonObject { ["error"] = new JsonObject { ["key"] = "gauntlet.error.noTournament" } }));
				return true;
			}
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
