/*
 * Places a pavilion for the source tile's owner and passes along whether that tile matched colors
 * with any adjacent tile on the board.
 */
using System.Collections.Generic;
using solnerex.core;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using zen.enums;
using zen.src.match.offlinePlay.Entities;

namespace zen.src.match.offlinePlay.actions
{
  public class PlacePavilion : OfflineAction
  {
    public override IEnumerable<OfflineAction> execute()
    {
      var tile = Source as OfflineTileEntity;
      var owningPlayer = Source.OwningPlayer as ZenOfflinePlayer;

      var colorMatches = 0;
      // Adds up matches over every adjacent tile, e.g. 1 match with one neighbor and 2 with
      // another gives 3; only whether the total is above zero is used.
      Offline.ForAllChildrenOfType<OfflineTileEntity>(Root, entity => {
        if(ZenUtility.IsAdjacent(entity.X, tile.X, entity.Y, tile.Y, entity.Z, tile.Z))
        {
          colorMatches += ZenUtility.NumberOfColorMatches(entity, tile);
        }
        return false;
      });

      var colorMatch = colorMatches > 0;

      yield return SecondaryTasks.PlaceAPavilion(Root, owningPlayer, colorMatch);
    }
  }
}
