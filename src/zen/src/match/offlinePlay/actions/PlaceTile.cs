/*
 * Resolves the active tile's placement on the selected pond. For each color in the pond's
 * Connections, the connected player's Parts children are moved to a placeholder at edge or center
 * coordinates with growing delays. When that player is the one connected to the pond's own color
 * and lacks PathwaysComplete, the parts' distinct coordinates are added to the WinningMatch
 * attribute. Every board hex spot is then made non-interactive. Finally, if the active tile's ID
 * is a player's ID, the tile is moved through the winning coordinates in reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.match;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using UnityEngine;
using zen.attributes;
using zen.enums;
using zen.src.match.offlinePlay;
using zen.src.match.offlinePlay.entities;
using zen.src.match.offlinePlay.Entities;

namespace zen.src.match.offlinePlay.actions
{
    public class PlaceTile : OfflineAction
    {
        public PlaceTile() { }

        public override IEnumerable<OfflineAction> execute()
        {
            // The TilePlacement attribute value is the key of the chosen pond.
            var options = Match.Entities.Get(Match.Attributes.GetValue<TilePlacement>(ZenAttributes.TilePlacement)) as PondEntity;
            var movableTile = Match.Entities[Match.Attributes.GetValue<EntityID?>(ZenAttributes.ActiveTile)];
            Debug.Log(movableTile + " " + movableTile.GetType());
            // Copies the stored array into a list; the attribute changes only when it is set again
            // below.
            var winningCoords = new List<Coordinates>(Match.Attributes.GetValue<Coordinates[]>(ZenAttributes.WinningMatch));

            var boardSpots = Match.Entities.GetEntitiesByArchetype(ZenArchetypes.BoardHexSpot);

            var pondColors = options.getAttributeDoubleDictionary<Colors, OfflineEntity>(ZenAttributes.Connections);
            // Every player maps to 0; only the keys are used, by the final loop.
            var playerOrder = Match.Entities.GetEntitiesByArchetype(ZenArchetypes.Player).Cast<OfflinePlayerEntity>().ToDictionary((a) => a, (a) => 0);
            foreach (var key in pondColors.Keys)
            {
                var manualDelay = 0;
                var player = pondColors[key];
                // Orientation stays 0, so loc is always the first entry of the edge or center
                // coordinates.
                int pavilionOrientation = 0;
                // A player without Parts resolves entity 0.
                var parts = Match.Entities[player.GetAttributeValue<EntityID?>(ZenAttributes.Parts) ?? 0];
                var pavilion = parts.Children.Find((part => part.GetAttributeValue<int?>(ZenAttributes.Orientation, 0) == pavilionOrientation));
                Coordinates loc;

                // Animate Victorious Pavilions
                switch (options.Location)
                {
                    // Edge placements take edge coordinates; every other location takes center
                    // coordinates.
                    case GridLocation.EDGE:
                        loc = Coordinates.edgeCoords[pavilionOrientation];
                        break;
                    default:
                        loc = Coordinates.centerCoords[pavilionOrientation];
                        break;
                }

                foreach (var part in parts.Children)
                {
                    // Delays grow per part: 800, then 1600, then 2400 for three parts.
                    yield return new MoveOffline(
                        part,
                        spacePlaceholder().ID,
                        DestinationState.ROOT,
                        attributePadding: (attr) => { attr.Set(ZenAttributes.CoordinatesBoard, loc); },
                        manualMoveDelay: manualDelay + 800
                    );
                    manualDelay += 800;
                }

                // True when this color's player is the same entity as the one on the pond's own
                // color, so both colors of one player pass.
                var player_pond_is_same = pondColors[key].ID == pondColors[options.PondColor].ID;
                if (!player.hasProperty(ZenAttributes.PathwaysComplete) && player_pond_is_same)
                {
                    var pavilionCoords = new List<Coordinates>();
                    for (int i = 0; i < parts.Children.Count; i++)
                    {
                        var part = parts.Children[i];
                        var coords = (Coordinates)part.GetAttributeValue(ZenAttributes.CoordinatesBoard);

                        // Each coordinate is recorded once, even when several parts share it.
                        if (pavilionCoords.Contains(coords)) continue;

                        pavilionCoords.Add(coords);
                    }

                    if (winningCoords != null)
                    {
                        winningCoords.AddRange(pavilionCoords);
                    }
                    else
                    {
                        winningCoords = pavilionCoords;
                    }

                    // Written back for each matching color, so coordinates accumulate across
                    // colors.
                    Match.Attributes.Set(ZenAttributes.WinningMatch, winningCoords.ToArray());
                }
            }
            // Each spot gets three changes: Interactable, CanPlaceTile and CanSelect all become
            // false.
            foreach (var spot in boardSpots)
            {
                //    This is where we clear the darkfilter from the board spots after you place the tile
                //change Interactable tag
                yield return new ChangeAttributeValue(
                    spot.ID,
                    ZenAttributes.Interactable,
                    false);

                yield return new ChangeAttributeValue(
                    spot.ID,
                    ZenAttributes.CanPlaceTile,
                    false);

                //Hide Select indicator
                yield return new ChangeAttributeValue(
                    spot.ID,
                    ZenAttributes.CanSelect,
                    false);
            }

            foreach (var tileKey in playerOrder)
            {
                // Only a player whose ID equals the active tile's ID goes on, so at most one entry
                // reaches the moves.
                if (movableTile.ID != tileKey.Key.ID) continue;
                // Reverses in place, so [a, b, c] is visited as c, b, a.
                winningCoords.Reverse();
                foreach (var coords in winningCoords)
                {
                    // Finds the board spot at these coordinates and takes its ChildID as the move
                    // destination.
                    var child = Match.Entities.GetEntitiesByArchetype(ZenArchetypes.BoardHexSpot)
                        .Find(entity => ((Coordinates)entity.GetAttributeValue(ZenAttributes.CoordinatesBoard)).Equals(coords))
                        .GetAttributeValue<EntityID?>(ZenAttributes.ChildID);

                    yield return new MoveOffline(
                        movableTile,
                        ((EntityID)child),
                        DestinationState.ROOT,
                        false
                    );
                }
            }
        }
    }
}
