using JsonFx.Json;

using core.data.JSON;

using solnerex.core.account;

namespace solnerex.core.matchmaking.messages.incoming
{
    /// <summary>
    /// Server notice that another account asks for a match with this one; the path names the request.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class MatchRequested : NetworkMessageEvent
    {
        [JsonName("path")]
        public string Path;

        [JsonName("opponentID")]
        public AccountID OpponentID;
    }
}
