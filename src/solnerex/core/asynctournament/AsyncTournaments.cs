using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// The server's answer to GetAsyncTournaments: the tournaments on offer and the account's
    /// progress in those it entered.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class AsyncTournaments : NetworkMessageEvent
    {
        [JsonName("tournaments")]
        public AsyncTournamentDefinition[] Tournaments;

        [JsonName("progress")]
        public AsyncTournamentProgress[] Progress;
    }
}
