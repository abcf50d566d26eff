/*
 * Network event whose games array is read from the JSON key reconnectableGames, one
 * ReconnectableGame per entry.
 */
using core.data.JSON;
using JsonFx.Json;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class PlayerInGames : NetworkMessageEvent
    {
        [JsonName("reconnectableGames")]
        public ReconnectableGame[] games;
    }
}
