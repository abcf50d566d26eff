/*
 * One entry of PlayerInGames, mapped from JSON: the game ID, the players, the account currently
 * waited on, the last move, the game type and an expansion flag.
 */
using core.data.JSON;
using solnerex.core.account;
using solnerex.core.match;
using JsonFx.Json;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class ReconnectableGame
    {
        [JsonName("gameID")]
        public GameID gameID;

        [JsonName("players")]
        public AccountIDUsername[] players;

        [JsonName("currentlyWaitingOnPlayer")]
        public AccountID currentlyWaitingOnPlayer;

        [JsonName("lastMove")]
        public long lastMove;

        [JsonName("gameType")]
        public string gameType;

        /// <summary>
        /// The JSON key expansionGame maps to a field with a different name, isExpansionGame.
        /// </summary>
        [JsonName("expansionGame")]
        public bool isExpansionGame;
    }
}
