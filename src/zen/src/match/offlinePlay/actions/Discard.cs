/*
 * Discards a supply's first lantern: it takes the lantern color of the entity whose LanternSupply
 * is the owning player, sets it on that lantern and moves it to the destination, then moves the
 * supply's new first child to the source pile.
 */
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using zen.enums;
using zen.src.match.offlinePlay.Entities;

namespace zen.src.match.offlinePlay.actions
{
  public class Discard : OfflineAction
  {
    public override System.Collections.Generic.IEnumerable<OfflineAction> execute()
    {
      DiscardTargets targets = Source.GetTargets<DiscardTargets>();
      var owningPlayer = Source.OwningPlayer as ZenOfflinePlayer;

      var lanternPile = targets.Source as OfflineEntity;

      // Stays Black when no entity matches or its color is null; when several entities match, the
      // last one visited wins.
      var lanternColor = Colors.Black;
      Offline.ForAllChildrenOfType<OfflineEntity>(Root, entity =>
      {
        if (entity.GetAttribute<OfflinePlayerEntity>(ZenAttributes.LanternSupply).Value == owningPlayer)
        {
          lanternColor = entity.GetAttribute<Colors?>(ZenAttributes.LanternColor).Value ?? Colors.Black;
        }
        return false;
      });

      //Move to discard pile, set color attribute
      var discardedLantern = targets.Supply.Children[0] as OfflineEntity;
      discardedLantern.SetAttribute(ZenAttributes.LanternColor, lanternColor);
      yield return Offline.Move(Root, discardedLantern, targets.Destination);

      yield return Offline.Move(Root, targets.Supply.Children[0], lanternPile);
    }
  }
}
