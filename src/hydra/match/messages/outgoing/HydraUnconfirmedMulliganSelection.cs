/*
 * Outgoing network message carrying a game ID, a selection of entity IDs and a counter, serialized
 * under the given JSON names.
 */
namespace hydra.match.messages.outgoing
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using core.data.JSON;
  using solnerex.core.match;
  using JsonFx.Json;

  [SolnerexJsonMessage(false)]
  public class HydraUnconfirmedMulliganSelection : NetworkMessageEvent
  {
    [JsonName("gameID")]
    public readonly GameID GameID;

    [JsonName("selection")]
    public readonly ReadOnlyCollection<EntityID> Selection;

    [JsonName("counter")]
    public readonly int Counter;

    public HydraUnconfirmedMulliganSelection(GameID gameID, IEnumerable<EntityID> selection, int counter)
    {
      GameID = gameID;
      // The selection is copied into a new read-only list, so later changes to the caller's
      // sequence do not alter the message.
      Selection = new List<EntityID>(selection).AsReadOnly();
      Counter = counter;
    }
  }
}
