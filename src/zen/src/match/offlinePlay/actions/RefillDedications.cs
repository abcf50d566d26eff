/*
 * Rebuilds each player's dedication entries from the source's archetype copies. A first pass
 * empties every child of each referenced player; a second pass copies that player's IsOut onto the
 * source owner and adds each archetype child under the player child with the same DedicationKey.
 */
using System.Collections.Generic;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using zen.enums;
using zen.src.match.offlinePlay.Entities;

namespace zen.src.match.offlinePlay.actions
{
  public class RefillDedications : OfflineAction
  {
    public override System.Collections.Generic.IEnumerable<OfflineAction> execute()
    {
      foreach (var archetype in Source.Children)
      {
        var owningPlayerArchetype = archetype as ZenPlayerArchetype;

        var player = owningPlayerArchetype.referencedPlayer;

        foreach (var child in player.Children)
        {
          child.DestroyAllChildren();
        }
      }

      // Clearing stays in its own pass, so no destroy runs after any add has begun.
      foreach (var archetype in Source.Children)
      {
        var owningPlayerArchetype = archetype as ZenPlayerArchetype;
        var owningPlayer = Source.OwningPlayer as ZenOfflinePlayer;

        var player = owningPlayerArchetype.referencedPlayer;
        owningPlayer.IsOut = player.IsOut;

        foreach (var child in archetype.Children)
        {
          var key = child.GetResource(ZenAttributes.DedicationKey);
          var owningPlayerChild = player.Children.Find(entity =>
            entity.GetResource(ZenAttributes.DedicationKey) == key);
          yield return Offline.Add(Root, child, owningPlayerChild);
        }
      }
    }
  }
}
