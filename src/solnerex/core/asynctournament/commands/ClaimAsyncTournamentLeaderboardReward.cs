using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.asynctournament.commands
{
    /// <summary>
    /// Asks for the rewards of a tournament's leaderboard.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class ClaimAsyncTournamentLeaderboardReward : NetworkMessageEvent
    {
        [JsonName("tournamentID")]
        public TournamentID TournamentID;

        public ClaimAsyncTournamentLeaderboardReward(TournamentID tournamentID)
        {
            TournamentID = tournamentID;
        }
    }
}
