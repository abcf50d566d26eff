/*
 * Incoming matchmaking message announcing a found match, with the game's ID, the players' account
 * IDs and the game options, read from the JSON keys gameID, players and gameOptions.
 */
using JsonFx.Json;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;

using core.data.JSON;

using solnerex.core.match;
using System.Collections.Generic;

namespace solnerex.core.matchmaking.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class MatchFound : NetworkMessageEvent
    {
        [JsonName("gameID")]
        public GameID GameID;

        [JsonName("players")]
        public account.AccountID[] Players;

        [JsonName("gameOptions")]
        public Dictionary<string, string> GameOptions;
    }
}
