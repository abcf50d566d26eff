using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
    /// Server notice that a request to join a match queue was refused, with the reason.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class MatchQueueJoinFailed : NetworkMessageEvent
    {
        [JsonName("reason")]
        public string Reason;
    }
}
