/*
 * JSON message naming a play-by-mail game by its ID, serialized under the gameID key.
 */
using core.data.JSON;
using solnerex.core.match;
using JsonFx.Json;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class DismissPBMGame
    {
       
        [JsonName("gameID")]
        public GameID gameID;


        public DismissPBMGame(GameID gameID)
        {
            this.gameID = gameID;
        }
    }
}
