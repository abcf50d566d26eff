/*
 * Message carrying one game ID under the JSON key gameID, set through its constructor.
 */
using core.data.JSON;
using solnerex.core.match;
using JsonFx.Json;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class ResignPBMGame
    {
        [JsonName("gameID")]
        public GameID gameID;

        public ResignPBMGame (GameID gameID)
        {
            this.gameID = gameID;
        }
    }
}
