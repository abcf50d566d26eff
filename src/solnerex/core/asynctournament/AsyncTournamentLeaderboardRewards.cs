using JsonFx.Json;
using core.data.JSON;
using solnerex.core.notifications.messages.incoming;
using solnerex.core.products;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// Notice of the rewards a tournament's leaderboard gave the account; acknowledged once shown.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class AsyncTournamentLeaderboardRewards : Notification
    {
        [JsonName("tournamentID")]
        public TournamentID TournamentID;

        [JsonName("rewards")]
        public RewardDefinition[] Rewards;
    }
}
