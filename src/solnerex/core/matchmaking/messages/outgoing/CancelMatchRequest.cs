using core.data.JSON;

namespace solnerex.core.matchmaking.messages.outgoing
{
    /// <summary>
    /// Asks the server to cancel the account's pending match requests.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class CancelMatchRequest
    {
    }
}
