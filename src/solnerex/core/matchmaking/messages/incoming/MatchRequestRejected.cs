using JsonFx.Json;

using core.data.JSON;

using solnerex.core.account;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
    /// Server notice that a match request ended without a match, and why.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class MatchRequestRejected : NetworkMessageEvent
    {
        [JsonName("path")]
        public string Path;

        [JsonName("failureType")]
        public MatchRequestFailureType FailureType;
    }
}
