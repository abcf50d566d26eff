/*
 * Abstract base for network messages tied to one game through a game ID.
 */
using solnerex.core.match;
using JsonFx.Json;

public abstract class GameMessage : NetworkMessageEvent, IGameMessage
{
    [JsonName("gameID")]
    public GameID GameID { get; set; }
}
