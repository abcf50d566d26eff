using core.data.JSON;

namespace solnerex.core.asynctournament.commands
{
    /// <summary>
    /// Request for the tournaments on offer and the account's progress; it has no payload.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class GetAsyncTournaments : NetworkMessageEvent {}
}
