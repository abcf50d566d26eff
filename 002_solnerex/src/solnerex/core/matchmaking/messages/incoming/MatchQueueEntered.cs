using core.data.JSON;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
<<<<<<< HEAD
    /// Server notice that the account has entered a matchmaking queue.
=======
    /// Server notice that the account has entered a match queue.
>>>>>>> zen
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class MatchQueueEntered : NetworkMessageEvent
    {
    }
}
