/*
 * Guides a dragged water tile onto a pond grid cell. On entry from advance, it tints the dragged
 * tile's hint with its four side colours. It then spawns one coordinate hint per valid cell of the
 * CoordinateNode, each coloured with the touching sides of neighbouring board tiles. Each idle
 * frame snaps the drag point to a grid cell, hides hint sides with no matching neighbour colour
 * and moves a drop marker. On release it either selects the cell and advances the tree, or flies
 * the tile back to the pond and cancels. The hints are disposed on exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using zen.src.prefabs;
using zen.src.match.animations.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.selection.selectionNodeCommands;
using zen.data;
using zen.enums;
using zen.match;
using zen.src.match.data;
using zen.src.match.monobehaviours;
using zen.src.match.monobehaviours.renderers;
using zen.src.zen.match.pile;

namespace zen.src.match.selection.commands
{
    /// <summary>
    /// Its enterFromCancel returns the tile to the pond and then lets idle cancel the tree.
    /// </summary>
    public class CoordinateSelectionCommand : SelectionCommand, ICancelOverrider 
    {
        /// <summary>
        /// Used only while building hints in enterFromAdvance; idle looks the match data up again
        /// each time.
        /// </summary>
        private ZenMatchData matchData;
        /// <summary>
        /// One hint per valid cell, kept so exitFromAdvance can dispose them.
        /// </summary>
        private List<CoordinateHintRenderer> hints = new List<CoordinateHintRenderer>(); 
        private ZenClickAndDrag clickAndDrag;
        private Transform pondArea;
        /// <summary>
        /// Set by enterFromCancel so that the next idle cancels the root at once instead of waiting
        /// for a drop.
        /// </summary>
        private bool cancelImmedidate = false;  
        /// <summary>
        /// Each lookup throws if its scene object is missing, so the command can only be built
        /// while click-and-drag, match data and the pond area exist.
        /// </summary>
        public CoordinateSelectionCommand(SelectionCommand previous, bool fromCancel)
            : base(previous, fromCancel)
        {

            this.matchData = Finder.FindOrThrow<ZenMatchData>();
            this.clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
            this.pondArea = Finder.FindOrThrow<PondArea>().transform;
        }

        protected override IEnumerator enterFromAdvance()
        {
            // Offsets in direction-index order 0 to 3 (+y, +x, -y, -x); the index also serves as
            // the Directions value and the colour slot below.
            var directions = new Vector2[] { new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, -1), new Vector2(-1, 0) };
            var hintPrefab = Finder.FindOrThrow<ZenHinter>().coordinateHintPrefab;
            TileHintRenderer colorHint = null;
            if (this.clickAndDrag != null && this.clickAndDrag.dragging != null)
            {
                var hint = Finder.FindOrThrow<ZenHinter>().GetHintFor(this.clickAndDrag.dragging.Composition);

                if (hint != null)
                {
                    colorHint = hint.GetComponent<TileHintRenderer>();
                }
            }

            var colors = this.clickAndDrag.dragging.GetOne<WaterTileData>().Colors;
            if (colorHint != null)
            {
                // The dragged tile's colour slots 0 to 3 are copied straight onto its hint, with
                // no orientation adjustment.
                for (var colorIndex = 0; colorIndex < 4; ++colorIndex)
                {
                    colorHint.SetColor(colorIndex, colors[colorIndex]);
                }
            }
            // Node is treated as a CoordinateNode here, and each valid selection is an (x, y) grid
            // pair.
            foreach (var validSelection in (Node as CoordinateNode).validSelections)
            {
                var hint = GameObject.Instantiate<GameObject>(hintPrefab.gameObject).GetComponent<CoordinateHintRenderer>();
                this.hints.Add(hint);
                for (var index = 0; index < directions.Length; index++)
                {
                    var direction = directions[index];
                    // This is the neighbour cell of the candidate; rounding turns the float offset
                    // back into an exact integer grid coordinate.
                    var x = Mathf.RoundToInt(direction.x + validSelection.Item1);
                    var y = Mathf.RoundToInt(direction.y + validSelection.Item2);
                    // Linear scan of every board tile; if two tiles shared a cell, the later one's
                    // colour would overwrite the earlier one.
                    foreach (var tile in this.matchData.Entities.PlaymatBoard.Children)
                    {
                        var waterTileData = tile.GetOne<WaterTileData>();
                        if (waterTileData.Coordinates.x == x && waterTileData.Coordinates.y == y)
                        {
                            // Adding 6 equals adding 2 modulo 4, so this takes the neighbour's
                            // side opposite the direction, after undoing its orientation. For
                            // example, index 0 (neighbour at +y) with Orientation 1 gives (0 - 1 +
                            // 6) % 4 = 1.
                            hint.SetColor((Directions)index, waterTileData.Colors[((index - waterTileData.Orientation) + 6)%4]);
                        }
                    }
                }

                // Board y becomes the pond's local z, and the hint sits at local height 0.
                var globalTransformOne = new LocalTransform(new Vector3(validSelection.Item1, 0, validSelection.Item2), Vector3.one, Quaternion.identity);
                globalTransformOne.ToGlobal(this.pondArea).ApplyToTransform(hint.transform);
                // Setting the parent after positioning keeps the computed world pose, and the hint
                // then moves with the pond area.
                hint.transform.parent = this.pondArea;
            }
            yield break;
        }

        protected override IEnumerator enterFromCancel()
        {
            // Flies the dropped tile from pond back to pond, and clears dropped when the curve
            // ends; only then is the flag raised for idle.
            yield return CommandUtil.Execute(new RunCommandsInCurve(this.clickAndDrag.dropped, new ZenKabbageContext().WithStart(ZenEndPoints.EndPoint.Pond).WithEnd(ZenEndPoints.EndPoint.Pond), new AtomicAction(() => this.clickAndDrag.dropped = null)));
            this.cancelImmedidate = true;
        }

        protected override IEnumerator idle()
        {
            // Cancelled re-entry leaves the step at once and clears the flag, so a later entry
            // behaves normally.
            if (this.cancelImmedidate)
            {
                this.Node.Root.Cancel();
                this.cancelImmedidate = false;
                yield break;
            }
            // Last snapped cell. It starts at (0, 0), so the per-cell refresh first runs once the
            // drag point rounds to a different cell.
            var lastTargetPosition = 0;
            var lastTargetPosition2 = 0;
            // Drop marker for the current cell; the previous marker is told to finish before a new
            // one is spawned.
            Animator overlay = null;
            Animator colorOverlay = Finder.FindOrThrow<ZenHinter>().tileDropPrefab;
            var directions = new Coordinates[] { new Coordinates(0, 1), new Coordinates(1, 0), new Coordinates(0, -1), new Coordinates(-1, 0) };
            while (!this.Finished)
            {
                var coordinatedNode = this.Node as CoordinateNode;
                if (coordinatedNode == null)
                {
                    continue;
                }
                var droppedAt = new GlobalTransform(this.clickAndDrag.droppedAt, Vector3.one, Quaternion.identity);

                // The drop point is moved into pond-local space and its x and z are rounded to
                // whole cells. For example, local (2.4, 0.1, -0.6) snaps to cell (2, -1).
                var position = droppedAt.ToLocal(Finder.FindOrThrow<PondArea>().transform);
                var targetPosition = Mathf.RoundToInt(position.position.x);
                var targetPosition2 = Mathf.RoundToInt(position.position.z);
                // Writing the rounded values back turns position into the snapped pose used to
                // place the marker.
                position.position.x = targetPosition;
                position.position.z = targetPosition2;
                if (targetPosition != lastTargetPosition || targetPosition2 != lastTargetPosition2)
                {
                    if (this.clickAndDrag.dragging != null)
                    {
                        var colors = this.clickAndDrag.dragging.GetOne<WaterTileData>().Colors;
                        var orientation = this.clickAndDrag.dragging.GetOne<OrientationOverrideData>().Orientation;
                        var playerOrientation = Finder.FindOrThrow<ZenMatchData>().Entities.Player1.Player.GetOne<PlayerData>().Orientation;
                        var colorHint = Finder.FindOrThrow<ZenHinter>().GetHintFor(this.clickAndDrag.dragging.Composition).GetComponent<TileHintRenderer>();
                        for (var index = 0; index < 4; index++)
                        {
                            // This is the dragged tile's colour for this side after removing both
                            // its override orientation and the player's orientation; 10 keeps the
                            // sum non-negative. For example, index 0 with orientation 1 and player
                            // orientation 2 gives (10 - 3) % 4 = 3.
                            var colorIndex = colors[(10 + index - orientation - playerOrientation) % 4];
                            Colors? middleColor = null;
                            var coordinate = new Coordinates(targetPosition, targetPosition2) + directions[index];
                            foreach (var tile in Finder.FindOrThrow<ZenMatchData>().Entities.PlaymatBoard.Children)
                            {
                                var waterTileData = tile.GetOne<WaterTileData>();
                                if (waterTileData.Coordinates.x == coordinate.x && waterTileData.Coordinates.y == coordinate.y)
                                {
                                    // Same slot formula as in enterFromAdvance: the neighbour's
                                    // side facing back toward this cell.
                                    middleColor = waterTileData.Colors[(6 + index - waterTileData.Orientation) % 4];
                                }
                            }
                            // A matching neighbour keeps that side visible; a clash or an empty
                            // neighbour cell hides the same slot on the dragged tile's hint.
                            if (middleColor == colorIndex && middleColor != null)
                            {
                                continue;
                            }
                            colorHint.Hide((10 + index - orientation - playerOrientation) % 4);
                        }
                        if (overlay != null)
                        {
                            overlay.SetBool("Finished", true);
                        }
                        // A marker is only spawned over cells the node accepts, so an invalid cell
                        // shows none.
                        if (colorOverlay != null && coordinatedNode.MaySelect(targetPosition, targetPosition2))
                        {
                            overlay = GameObject.Instantiate<GameObject>(colorOverlay.gameObject).GetComponent<Animator>();
                            position.ToGlobal(Finder.FindOrThrow<PondArea>().transform).ApplyToTransform(overlay.transform);
                        }
                        lastTargetPosition = targetPosition;
                        lastTargetPosition2 = targetPosition2;
                    }
                }

                // On release, a valid cell is committed and the tree advances; otherwise the tile
                // flies back to the pond, dropped is cleared and the tree is cancelled.
                if (this.clickAndDrag.dropped != null)
                {
                    if (overlay != null)
                    {
                        overlay.SetBool("Finished", true);
                    }
                    if (coordinatedNode.MaySelect(targetPosition, targetPosition2))
                    {
                        coordinatedNode.Select(targetPosition, targetPosition2);
                        coordinatedNode.Root.Advance();
                    }
                    else
                    {
                        yield return CommandUtil.Execute(new RunCommandsInCurve(this.clickAndDrag.dropped, new ZenKabbageContext().WithStart(ZenEndPoints.EndPoint.Pond).WithEnd(ZenEndPoints.EndPoint.Pond), new AtomicAction(() => this.clickAndDrag.dropped = null)));
                        coordinatedNode.Root.Cancel();
                    }
                }
                // One pass of the loop per frame.
                yield return null;
            }
        }

        protected override IEnumerator exitFromAdvance()
        {
            foreach (var hint in this.hints)
            {
                // Also runs on cancel, as exitFromCancel defaults to this, so the hints are
                // disposed whichever way the tree leaves this step.
                hint.Dispose();
            }
            yield break;
        }
    }
}
