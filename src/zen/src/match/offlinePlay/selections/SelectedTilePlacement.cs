/*
 * Lists the grid cells where a new tile may go: every empty cell orthogonally next to a pile
 * already on the board. Board positions come from each pile's PilePosition attribute, with
 * duplicates collapsed by x and y. ParseResponse passes the chosen placement through only after
 * pickTargets has offered at least one cell.
 */
using System;
using solnerex.core;
using solnerex.core.attributes;
using offlinePlay.offlineActions;
using System.Collections.Generic;
using System.Linq;
using zen.attributes;

namespace zen.src.match.offlinePlay.selections
{
    public class SelectedTilePlacement : OfflineTargetPicker<TilePlacement>
    {
        private Coordinates[] directions = new Coordinates[] { new Coordinates(0, 1), new Coordinates(0, -1), new Coordinates(1, 0), new Coordinates(-1, 0) };
        private bool selected = false;

        protected override IEnumerable<TilePlacement> ParseResponse(object response)
        {
            if (!this.selected)
                yield break;

            var ret = (TilePlacement)response;
            yield return ret;
        }
        protected override IEnumerable<OfflineAction> pickTargets()
        {
            var grid = new List<Coordinates>();
            var searchList = new List<Coordinates>();
            UnityEngine.Debug.LogWarning("adding piles");
            UnityEngine.Debug.LogWarning(context.Match);
            UnityEngine.Debug.LogWarning(context.Match.Piles);
            foreach (var pile in context.Match.Piles)
            {
                UnityEngine.Debug.LogWarning("got pile");
                var attr = pile.GetAttribute(ZenAttributes.PilePosition);
                var pos = attr.Value as Coordinates;
                UnityEngine.Debug.LogWarning("adding " + pile.EntityID + " at " + pos);
                if (!grid.Any(a => a.x == pos.x && a.y == pos.y))
                {
                    UnityEngine.Debug.LogWarning("added " + pile.EntityID);
                    grid.Add(pos);
                }
            }
            // Collects each neighbour in the four directions that is neither occupied nor already
            // listed, so a cell touching two tiles is offered once. Example: a lone tile at 0,0
            // gives 0,1, 0,-1, 1,0 and -1,0.
            foreach (var coordinate in grid)
                foreach (var direction in directions)
                {
                    if (!grid.Any(a => a.x == (coordinate.x + direction.x)&& a.y == (coordinate.y + direction.y)) && !searchList.Any(a => a.x == (coordinate.x + direction.x)&& a.y == (coordinate.y + direction.y)))
                    {
                        searchList.Add(new Coordinates(coordinate.x + direction.x, coordinate.y + direction.y));
                    }
                }
            if (grid.Count()== 1 || grid.Contains(new Coordinates(0, 0))) //only first tile can be placed at 0,0.
                searchList.Remove(new Coordinates(0, 0));
            foreach (var coordinate in searchList)
            {
                if (!grid.Any(a=> a.x == coordinate.x && a.y ==coordinate.y))
                {
                    // The flag is set only when a cell is actually offered, so when there are no
                    // free cells ParseResponse yields nothing.
                    this.selected = true;
                    yield return new OfflineTarget(null, new TilePlacement() { Coordinates = coordinate });
                }
            }
        }
    }
}
