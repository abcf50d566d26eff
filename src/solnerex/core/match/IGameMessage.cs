/*
 * Ties a match message to a game by exposing its GameID.
 */
namespace solnerex.core.match
{
    public interface IGameMessage
    {
        GameID GameID { get; }
    }
}
