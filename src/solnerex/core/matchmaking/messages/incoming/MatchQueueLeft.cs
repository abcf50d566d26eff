using core.data.JSON;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
    /// Server notice that the account has left its matchmaking queue.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class MatchQueueLeft : NetworkMessageEvent
    {
    }
}
