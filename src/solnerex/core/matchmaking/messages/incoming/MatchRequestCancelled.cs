using JsonFx.Json;

using core.data.JSON;

using solnerex.core.account;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
    /// Server notice that the challenger withdrew a match request.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class MatchRequestCancelled : NetworkMessageEvent
    {
        [JsonName("path")]
        public string Path;
    }
}
