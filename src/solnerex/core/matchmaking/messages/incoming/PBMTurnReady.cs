/*
 * Incoming message for a ready turn; its JSON players array fills playerSlots using
 * PBMMatchFound's nested AccountIDUsername type.
 */
using System.Collections.Generic;
using solnerex.core.match;
using JsonFx.Json;

namespace solnerex.core.matchmaking.messages.incoming
{
    public class PBMTurnReady : global::NetworkMessageEvent
    {
        [JsonName("gameID")]
        public GameID GameID;

        [JsonName("players")]
        public PBMMatchFound.AccountIDUsername[] playerSlots;

        [JsonName("gameOptions")]
        public Dictionary<string, string> GameOptions;
    }
}
