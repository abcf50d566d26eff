using JsonFx.Json;
using solnerex.core.account;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// One account's place on a tournament's leaderboard.
    /// </summary>
    public class AsyncTournamentStanding
    {
        [JsonName("accountID")]
        public AccountID AccountID;

        [JsonName("displayName")]
        public string DisplayName;

        [JsonName("points")]
        public long Points;
    }
}
