using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;


namespace zen.src.match.offlinePlay.entities
{
    /// <summary>
    /// Board pile whose children are placed tiles; each child carries Coordinates, Orientation,
    /// ColorList and the platform and pavilion attributes read below.
    /// </summary>
    public class PondEntity : OfflinePile
    {

        public PondEntity()
            : base("board")
        {
        }


        /// <summary>
        /// Given a click on the pond at a specific location, return a list of rewards that should be given.
        /// The Int is the number of points or resources or tokens for each category.
        /// </summary>
        public List<Tuple<ZenOfflinePlayer, OfflineEntity, Colors, bool>> GetRewardsForPlay(ZenOfflinePlayer player, OfflineEntity tile, Coordinates coordinate, int orientation)
        {
            var result = new List<Tuple<ZenOfflinePlayer, OfflineEntity, Colors, bool>>();
            var tileColors = tile.GetAttributeValue(ZenAttributes.ColorList, new Colors[0]);
            var playerOrientation = player.GetAttributeValue(ZenAttributes.Orientation, 0).Value;

            // First, add colors from the player
            var playerOrder = Finder.FindOrThrow<ZenOfflineMatch>().Players.OrderBy(x => x.GetAttributeValue(ZenAttributes.Orientation, 0)).ToList();
            var startingPlayerIndex = playerOrder.FirstIndexOf(x => x.GetAttributeValue(ZenAttributes.Orientation, 0).Value == playerOrientation);

            // Rotates the seat order so the placing player comes first, e.g. orientations
            // [0,1,2,3] with the placer at 2 give [2,3,0,1].
            playerOrder = playerOrder.Skip(startingPlayerIndex).Concat(playerOrder.Take(startingPlayerIndex)).ToList();


            // Indexed by side modulo 4; the same index picks the colour on the placed tile and the
            // facing colour on the neighbour.
            var deltas = new Coordinates[]
            {
                new Coordinates(0, 1),
                new Coordinates(1, 0), 
                new Coordinates(0, -1),
                new Coordinates(-1, 0)
            };
            for (var index = playerOrientation; index < playerOrientation + 4; index++)
            {
                // Stating at the players orientation, determine the Color in the position based on the relative orientation of the player and the tile. 
                var color = tileColors[(4 + index - orientation) % 4];
                Colors? otherColor = null;
                OfflineEntity otherTile = null;

                var targetCoords = coordinate + deltas[index % 4];
                foreach (OfflineEntity child in this.Children)
                {
                    var childCoords = child.GetAttributeValue(ZenAttributes.Coordinates, new Coordinates(0, 0));
                    if (childCoords.x == targetCoords.x && childCoords.y == targetCoords.y)
                    {
                        var childOrientation = child.GetAttributeValue(ZenAttributes.Orientation, 0).Value;
                        // The extra 2 compared with line 53 reads the side opposite the one facing
                        // the neighbour, e.g. index 1 at orientation 0 reads colour 3.
                        otherColor = child.GetAttributeValue(ZenAttributes.ColorList, new Colors[0])[(6 + index - childOrientation) % 4];
                        // A neighbour with no platform and no owned pavilion still sets otherColor
                        // but is not kept as otherTile, so a match can produce a reward with a
                        // null tile.
                        if (child.GetAttributeValue(ZenAttributes.HasPlatform, false).Value == false)
                        {
                            var playerOwns = child.GetAttributeValue(ZenAttributes.PavilionPlayerOrientation, -1);
                            if (!(playerOwns.HasValue && playerOwns >= 0))
                            {
                                continue;
                            }
                        }
                        otherTile = child;
                    }
                }
                // A neighbour is matched only if it sits exactly on targetCoords; with several
                // children on the same square, the last one in Children wins.
                if (otherColor == color && otherColor != null)
                {
                    result.Add(Tuple.Create<ZenOfflinePlayer, OfflineEntity, Colors, bool>(player, otherTile, color, true));
                }
            }

            // Then all actions add the other attribute.
            foreach(ZenOfflinePlayer otherPlayer in playerOrder)
            {
                var otherPlayerOrientation = otherPlayer.GetAttributeValue(ZenAttributes.Orientation, 0).Value;
                // Every player, the placer included, gets the colour of the side facing their own
                // seat; false marks these as facing rewards rather than matches.
                result.Add(Tuple.Create<ZenOfflinePlayer, OfflineEntity, Colors, bool>(otherPlayer, null, tileColors[(4 + otherPlayerOrientation - orientation) % 4], false));
            }
            return result;
        }

        /// <summary>
        /// The placed tiles on the four sides of the given square.
        /// </summary>
        public IEnumerable<OfflineEntity> TilesNextTo(Coordinates coordinate)
        {
            var sides = new[] { new Coordinates(0, 1), new Coordinates(1, 0), new Coordinates(0, -1), new Coordinates(-1, 0) }.Select(delta => coordinate + delta).ToList();
            return Children.Where(child => sides.Contains(child.GetAttributeValue(ZenAttributes.Coordinates, new Coordinates(0, 0))));
        }


    }
}
