namespace hydra.match.messages.outgoing
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using core.data.JSON;
  using solnerex.core.match;
  using JsonFx.Json;

  /// <summary>
  /// Outgoing final mulligan selection for a game: the cards to redraw, tagged with the offer counter.
  /// </summary>
  [SolnerexJsonMessage(false)]
  public class HydraMulliganSelection : NetworkMessageEvent
  {
    [JsonName("gameID")]
    public readonly GameID GameID;

    [JsonName("selection")]
    public readonly ReadOnlyCollection<EntityID> Selection;

    [JsonName("counter")]
    public readonly int Counter;

    public HydraMulliganSelection(GameID gameID, IEnumerable<EntityID> selection, int counter)
    {
      GameID = gameID;
      // Copies the selection into a new list, so later changes to the caller's sequence do not
      // alter the message.
      Selection = new List<EntityID>(selection).AsReadOnly();
      Counter = counter;
    }
  }
}
