using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.asynctournament.commands
{
    /// <summary>
    /// Asks whether the account can claim a tournament's leaderboard rewards; the server answers
    /// with CanClaimLeaderboardRewardsForTournament.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class GetCanClaimLeaderboardRewardsForTournament : NetworkMessageEvent
    {
        [JsonName("tournamentID")]
        public TournamentID TournamentID;

        public GetCanClaimLeaderboardRewardsForTournament(TournamentID tournamentID)
        {
            TournamentID = tournamentID;
        }
    }
}
