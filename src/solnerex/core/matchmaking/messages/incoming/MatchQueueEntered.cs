using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
    /// Server notice that the account has entered a matchmaking queue.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class MatchQueueEntered : NetworkMessageEvent
    {
        /// <summary>
        /// The server's estimate of the wait, in seconds.
        /// </summary>
        [JsonName("estimatedWait")]
        public int EstimatedWait;
    }
}
