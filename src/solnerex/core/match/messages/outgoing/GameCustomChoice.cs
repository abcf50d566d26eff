using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.match.messages.outgoing
{
    /// <summary>
    /// Answers a custom choice offer: the index of the chosen button (-1 for none), tagged with the
    /// offer's counter.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class GameCustomChoice
    {
        [JsonName("gameID")]
        public readonly GameID GameID;

        [JsonName("choice")]
        public readonly int Choice;

        [JsonName("counter")]
        public readonly int Counter;

        public GameCustomChoice(GameID gameID, int choice, int counter)
        {
            GameID = gameID;
            Choice = choice;
            Counter = counter;
        }
    }
}
