using core.data.JSON;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
    /// Server notice that the account has entered a matchmaking queue.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class MatchQueueEntered : NetworkMessageEvent
    {
    }
}
