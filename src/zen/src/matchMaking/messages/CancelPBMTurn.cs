/*
 * Message carrying a single game ID, serialised under the JSON key gameID and set through its
 * constructor.
 */
using core.data.JSON;
using solnerex.core.match;
using JsonFx.Json;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class CancelPBMTurn
    {
        [JsonName("gameID")]
        public GameID gameID;

        public CancelPBMTurn (GameID gameID)
        {
            this.gameID = gameID;
        }
    }
}
