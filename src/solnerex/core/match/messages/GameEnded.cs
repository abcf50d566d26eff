namespace solnerex.core.match.messages {
    /// <summary>
    /// The server's word that a match is over; what each player got comes in the game's own
    /// messages.
    /// </summary>
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class GameEnded : GameMessage
    {
    }
}
