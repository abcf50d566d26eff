using System.Collections.Generic;
using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.asynctournament.messages
{
    /// <summary>
    /// The server's answer to GetTopRankedStandings: the top standings and, when the account is
    /// ranked, its own standing and rank.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class AsyncTournamentLeaderboardTopRankedStandings : NetworkMessageEvent
    {
        [JsonName("tournamentID")]
        public TournamentID TournamentID;

        [JsonName("standings")]
        public List<AsyncTournamentStanding> Standings;

        [JsonName("playerStanding")]
        public AsyncTournamentStanding PlayerStanding;

        [JsonName("playerRank")]
        public int PlayerRank;
    }
}
