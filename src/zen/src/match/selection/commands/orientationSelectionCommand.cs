/*
 * Places a dropped water tile on the cell chosen by the parent coordinate step. Idle combines the
 * tile's override orientation, its own orientation and the player's orientation into a final
 * rotation. It then checks whether any side would match a neighbour, and if none does, it raises a
 * client trigger that may deny the move. An accepted placement plays the hand-to-pond animation,
 * writes rotation and cell into the tile data during it, then selects the rotation and advances. A
 * denied placement cancels the tree.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientTriggers;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.selection.selectionNodeCommands;
using zen.data;
using zen.enums;
using zen.match;
using zen.src.match.animations.commands;
using zen.src.match.data;
using zen.src.match.monobehaviours;
using zen.src.match.monobehaviours.renderers;
using zen.src.match.monobehaviours.renderers.dialogs;
using zen.src.match.sequences.zenCommands;
using zen.src.prefabs;
using zen.src.zen.match.pile;

namespace zen.src.match.selection.commands
{
    public class OrientationSelectionCommand : SelectionCommand, ICancelOverrider
    {
        private ZenClickAndDrag clickAndDrag;
        /// <summary>
        /// Both buttons are optional lookups, and they are switched off while the placement
        /// animation runs.
        /// </summary>
        private PlaymatBackButton backButton;
        private PlaymatNextGameButton nextGameButton;
        
        public OrientationSelectionCommand(SelectionCommand previous, bool fromCancel)
            : base(previous, fromCancel)
        {
            clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
            Finder.TryFind(out backButton);
            Finder.TryFind(out nextGameButton);
        }

        /// <summary>
        /// Returns true when no side of tile, rotated by orientation and placed at coordinate, has
        /// the same colour as the touching side of a neighbour. Sides with no neighbour never count
        /// as a match, so an isolated placement returns true.
        /// </summary>
        public bool PlacementHasNoMatches(EntityComponent tile, Coordinates coordinate, int orientation)
        {
            var matchData = Finder.FindOrThrow<ZenMatchData>();
            var colors = tile.GetOne<WaterTileData>().Colors;
            var playerOrientation = matchData.Entities.Player1.Player.GetOne<PlayerData>().Orientation;
            var directions = new Coordinates[] { new Coordinates(0, 1), new Coordinates(1, 0), new Coordinates(0, -1), new Coordinates(-1, 0) };
            // Walks four directions starting at the player's orientation, using direction % 4 to
            // pick the offset. For example, with player orientation 1 and orientation 0, direction
            // 1 compares colors[1] with slot (6 + 1 - 0) % 4 = 3 of a tile at +x whose orientation
            // is 0.
            for (var direction = playerOrientation; direction < playerOrientation + 4; ++direction)
            {
                var outerColor = colors[(4 + direction - orientation)%4];
                Colors? middleColor = null;
                var neighbour = coordinate + directions[direction%4];
                foreach (var tile2 in matchData.Entities.PlaymatBoard.Children)
                {
                    var waterTileData = tile2.GetOne<WaterTileData>();
                    var coordinate2 = waterTileData.Coordinates;
                    if (coordinate2.x == neighbour.x && coordinate2.y == neighbour.y)
                    {
                        var orientation2 = waterTileData.Orientation;
                        middleColor = waterTileData.Colors[(6 + direction - orientation2)%4];
                    }
                }
                if (middleColor == outerColor && middleColor != null)
                {
                    // A single match is enough to stop early.
                    return false;
                }
            }

            return true;
        }

        protected override IEnumerator idle()
        {
            while (!this.Finished && this.Node.Parent != null)
            {
                // Final rotation. For example, override 1, tile 0 and player 2 give (1 + 0 + 2 +
                // 2) % 4 = 1.
                var orientation = (this.clickAndDrag.dropped.GetOne<OrientationOverrideData>().Orientation + this.clickAndDrag.dropped.GetOne<WaterTileData>().Orientation + Finder.FindOrThrow<ZenMatchData>().Entities.Player1.Player.GetOne<PlayerData>().Orientation + 2)%4;
                // The parent is treated as the CoordinateNode whose previous selection holds the
                // target cell.
                var coordinate = (this.Node.Parent as CoordinateNode).PreviousSelection();
                var rejected = false;
                if (PlacementHasNoMatches(this.clickAndDrag.dropped, coordinate, orientation))
                {
                    var rejectedTrigger = new TilePlacedToNoMatchTrigger();
                    var signal = Finder.FindOrThrow<ZenClientEventResponder>().SignalTrigger(rejectedTrigger);
                    // Runs the responder's coroutine inline, so every step it yields completes
                    // before Denied is read.
                    while (signal.MoveNext())
                    {
                        yield return signal.Current;
                    }
                    rejected = rejectedTrigger.Denied;
                }
                if (!rejected)
                {
                    if (this.backButton != null)
                    {
                        this.backButton.SetButtonActive(false);
                        this.nextGameButton.SetButtonActive(false);
                    }
                    // Tile data changes only in the AtomicAction inside the curve.
                    // PlaySecondaryRipples receives dropped as evaluated when this expression is
                    // built, before that action clears it.
                    yield return new RunCommandsInCurve(this.clickAndDrag.dropped, new ZenKabbageContext()
                            .WithSequence(ZenSequenceTags.PlacePondTile)
                            .WithStart(ZenEndPoints.EndPoint.Player1Hand)
                            .WithEnd(ZenEndPoints.EndPoint.Pond),
                             new AtomicAction(() =>
                                {
                                    var playMatPondArea = Finder.FindOrThrow<PondArea>();
                                    var waterTile = this.clickAndDrag.dropped.GetOne<WaterTileData>();
                                    this.clickAndDrag.dropped.GetOne<OrientationOverrideData>().Reset();
                                    waterTile.Override(orientation, coordinate);
                                    playMatPondArea.LastDropped = this.clickAndDrag.dropped;
                                    this.clickAndDrag.dropped = null;
                                })).Then(
                            new PlaySecondaryRipples(this.clickAndDrag.dropped));
                    if (this.backButton != null)
                    {
                        this.backButton.SetButtonActive(true);
                        this.nextGameButton.SetButtonActive(true);
                    }
                    (this.Node as CustomChoiceInfoNode).Select(orientation);
                    this.Node.Root.Advance();
                    // After the root advances, the loop condition re-checks Finished.
                    yield return null;
                    continue;
                }
                // A trigger that denies the move cancels the tree instead of placing the tile.
                this.Node.Root.Cancel();
                break;
            }
        }

        protected override IEnumerator exitFromAdvance()
        {
            yield break;
        }
    }
}
