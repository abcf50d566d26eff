using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// Server notice that the account joined the tournament it asked to join.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class AsyncTournamentJoined : NetworkMessageEvent
    {
        [JsonName("tournamentID")]
        public TournamentID TournamentID;
    }
}
