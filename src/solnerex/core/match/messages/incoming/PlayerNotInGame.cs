using core.data.JSON;

namespace solnerex.core.match.messages.incoming
{
    /// <summary>
    /// The server's answer when the player is in no running game; only the message type matters.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class PlayerNotInGame : NetworkMessageEvent
    {
    }
}
