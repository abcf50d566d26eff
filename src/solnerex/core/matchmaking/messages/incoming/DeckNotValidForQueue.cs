using core.data.JSON;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
    /// Server notice that the deck sent with a queue request is not allowed in that queue.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class DeckNotValidForQueue : NetworkMessageEvent
    {
    }
}
