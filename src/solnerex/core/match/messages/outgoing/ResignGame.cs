using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.match.messages.outgoing
{
    /// <summary>
    /// Tells the server the player concedes the given game.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class ResignGame
    {
        [JsonName("gameID")]
        public readonly GameID GameID;

        public ResignGame(GameID gameID)
        {
            GameID = gameID;
        }
    }
}
