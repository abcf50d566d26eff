using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.asynctournament.messages
{
    /// <summary>
    /// The server's answer to GetCanClaimLeaderboardRewardsForTournament: whether the account took
    /// part, whether its leaderboard reward can be claimed now or in AvailableIn milliseconds, and
    /// its rank.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class CanClaimLeaderboardRewardsForTournament : NetworkMessageEvent
    {
        [JsonName("tournamentID")]
        public TournamentID TournamentID;

        [JsonName("hasParticipated")]
        public bool HasParticipated;

        [JsonName("claimAvailable")]
        public bool ClaimAvailable;

        [JsonName("availableIn")]
        public long AvailableIn;

        [JsonName("rank")]
        public int? Rank;
    }
}
