using JsonFx.Json;

using core.data.JSON;

using solnerex.core.account;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
    /// Server notice that this account's match request went out; the path names the request.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class MatchRequestSent : NetworkMessageEvent
    {
        [JsonName("path")]
        public string Path;
    }
}
