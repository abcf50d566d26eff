using System.Collections.Generic;
using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.asynctournament.messages
{
    /// <summary>
    /// The server's answer to GetPlayerRankAndSurroundingStandings: the standings around the
    /// account's own, keyed by rank.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class AsyncTournamentLeaderboardPlayerRankAndSurroundingStandings : NetworkMessageEvent
    {
        [JsonName("tournamentID")]
        public TournamentID TournamentID;

        [JsonName("standingMap")]
        public Dictionary<int, AsyncTournamentStanding> StandingMap;
    }
}
