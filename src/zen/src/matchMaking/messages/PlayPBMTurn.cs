/*
 * Message naming one game by ID under the JSON key gameID; PBMTurnFinishedCommand writes it to the
 * session.
 */
using core.data.JSON;
using solnerex.core.match;
using JsonFx.Json;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class PlayPBMTurn
    {
        [JsonName("gameID")]
        public GameID gameID;

        public PlayPBMTurn (GameID gameID)
        {
            this.gameID = gameID;
        }
    }
}
