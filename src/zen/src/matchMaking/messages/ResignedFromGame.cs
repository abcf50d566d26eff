/*
 * Game message reporting an Elo change and a new Elo rating, read from the JSON keys eloChange and
 * newEloRating.
 */
using core.data.JSON;
using JsonFx.Json;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class ResignedFromGame : GameMessage
    {
        [JsonName("eloChange")]
        public int EloChange;

        [JsonName("newEloRating")]
        public int NewEloRating;
    }
}
