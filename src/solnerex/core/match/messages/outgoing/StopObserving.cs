using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.match.messages.outgoing
{
    /// <summary>
    /// Tells the server the client no longer follows the given game.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class StopObserving
    {
        [JsonName("gameID")]
        public readonly GameID GameID;

        public StopObserving(GameID gameID)
        {
            GameID = gameID;
        }
    }
}
