using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.asynctournament.commands
{
    /// <summary>
    /// Asks for the first Count standings of a tournament's leaderboard.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class GetTopRankedStandings : NetworkMessageEvent
    {
        [JsonName("tournamentID")]
        public TournamentID TournamentID;

        [JsonName("count")]
        public int Count;

        public GetTopRankedStandings(TournamentID tournamentID, int count)
        {
            TournamentID = tournamentID;
            Count = count;
        }
    }
}
