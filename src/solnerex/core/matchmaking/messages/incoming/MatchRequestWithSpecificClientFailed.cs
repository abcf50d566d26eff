using JsonFx.Json;

using core.data.JSON;

using solnerex.core.account;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
    /// Server notice that a match request could not reach the chosen account.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class MatchRequestWithSpecificClientFailed : NetworkMessageEvent
    {
        [JsonName("path")]
        public string Path;
    }
}
