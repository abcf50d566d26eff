using core.data.JSON;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
    /// Server notice that the account no longer observes the match it was watching.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class StoppedObserving : GameMessage
    {
    }
}
