namespace hydra.match.messages.outgoing
{
  using core.data.JSON;
  using solnerex.core.match;
  using JsonFx.Json;

  /// <summary>
  /// Outgoing request for the AI logs of a game.
  /// </summary>
  [SolnerexJsonMessage(false)]
  public class RequestAILogging : NetworkMessageEvent
  {
    [JsonName("gameID")]
    public readonly GameID GameID;

    public RequestAILogging(GameID gameID)
    {
      GameID = gameID;
    }
  }
}
