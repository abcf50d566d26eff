/*
 * Incoming network message announcing a found match, mapping the JSON keys gameID, playerSlots and
 * gameOptions onto its fields.
 */
using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.account;
using solnerex.core.match;
using JsonFx.Json;

namespace solnerex.core.matchmaking.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class PBMMatchFound : global::NetworkMessageEvent
    {
        [JsonName("gameID")]
        public GameID GameID;

        [JsonName("playerSlots")]
        public AccountIDUsername[] playerSlots;

        [JsonName("gameOptions")]
        public Dictionary<string, string> GameOptions;

        /// <summary>
        /// Pairs an account ID with a username; PBMTurnReady reuses this nested type for its
        /// players array.
        /// </summary>
        public class AccountIDUsername
        {
            [JsonName("accountID")]
            public AccountID accountID;

            [JsonName("username")]
            public string username;
        }
    }
}
