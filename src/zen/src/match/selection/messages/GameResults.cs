/*
 * A game message carrying the per-entry results plus each account's Elo change and new rating,
 * serialized under the JsonName keys.
 */
using System.Collections.Generic;
using solnerex.core.account;
using JsonFx.Json;

namespace zen.src.match.selection.messages
{
    public class GameResults : GameMessage
    {
        [JsonName("results")]
        public GameResultsEntry[] results;

        [JsonName("eloChange")]
        public Dictionary<AccountID, int> eloChange;

        [JsonName("newEloRating")]
        public Dictionary<AccountID, int> newEloRating;
    }
}
