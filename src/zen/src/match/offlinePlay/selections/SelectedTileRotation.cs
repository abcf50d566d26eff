/*
 * Offers tiles that can be rotated and accepts the chosen one. pickTargets sets selected and
 * yields a TileRotation for each entity in locatable that has at least one open side.
 * ParseResponse passes a response on only after that, and only if its tile is set.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.match;
using offlinePlay.offlineActions;
using zen.attributes;

#endregion

namespace zen.src.match.offlinePlay.selections
{
    public class SelectedTileRotation : OfflineTargetPicker<TileRotation>
    {
        private bool selected = false;
        private Coordinates[] directions = new[]
        {
            new Coordinates(0, 1),
            new Coordinates(0, -1),
            new Coordinates(1, 0),
            new Coordinates(-1, 0)
        };
        protected override IEnumerable<TileRotation> ParseResponse(object response)
        {
            if (selected && ((TileRotation)response).tile != null)
            {
                var result = (TileRotation)response;
                yield return result;
            }
        }

        protected override IEnumerable<OfflineAction> pickTargets()
        {
            selected = true;
            var occupied = context.Source.Children.Select(a => a.GetAttributeValue(ZenAttributes.Coordinates, new Coordinates(0, 0)));
            foreach (var tile in locatable)
            {
                // A side is open when the neighbouring coordinate is held by no child of the
                // source. For a tile at (2,3) the checked cells are (2,4), (2,2), (3,3) and (1,3),
                // and missing coordinates read as (0,0).
                if (directions.Any(dir => !occupied.Contains(tile.GetAttributeValue(ZenAttributes.Coordinates, new Coordinates(0, 0)) + dir)))
                {
                    yield return new TileRotation(tile.EntityID);
                }
            }
        }
    }
}
