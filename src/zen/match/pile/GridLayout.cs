/*
 * Computes local transforms for grid items whose cells come from each card's WaterTileData
 * coordinates. The setters mark the layout dirty only when a value changes. recalculate clears and
 * rebuilds the transform list, the total size and the encapsulating bounds. Items supply the cell
 * sizes, and the list given to SetCards must have a card for every item index, because card i sets
 * the grid position of item i.
 */
using solnerex.core.layout;
using solnerex.core.match;
using UnityEngine;
using zen.data;

namespace zen.match.pile {
    public class GridLayout : OnDemandLayout {
        public Vector3 MaxSize => totalSize;

        public Axis Axis {
            get { return _Axis; }
            set {
                if (_Axis != value) {
                    _Axis = value;
                    markDirty();
                }
            }
        }
        public solnerex.core.direction.Direction Direction {
            get { return _Direction; }
            set {
                if (_Direction != value) {
                    _Direction = value;
                    markDirty();
                }
            }
        }
        public Align Align {
            get { return _Align; }
            set {
                if (_Align != value) {
                    _Align = value;
                    markDirty();
                }
            }
        }
        public float Gap {
            get { return _Gap; }
            set {
                if (_Gap != value) {
                    _Gap = value;
                    markDirty();
                }
            }
        }

        Axis _Axis;
        solnerex.core.direction.Direction _Direction;
        Align _Align;
        float _Gap;

        IVersionedList<EntityComponent> cards;

        /// <summary>
        /// Defaults are a positive direction and min alignment; Axis and Gap keep their type
        /// defaults, so Gap starts at 0.
        /// </summary>
        public GridLayout() {
            _Direction = solnerex.core.direction.Direction.Positive;
            _Align = Align.Min;
        }

        Vector3 totalSize = Vector3.zero;
        Bounds bounds = default(Bounds);

        protected override void recalculate() {
            transforms.Clear();
            totalSize = Vector3.zero;

            var gap3 = VectorUtil.ToV3(Gap);

            var fwd = Vector3.zero;
            // fwd is the unit vector of the chosen axis; an axis outside X, Y and Z leaves it
            // zero.
            switch (Axis) {
                case Axis.X:
                    fwd = Vector3.right;
                    break;
                case Axis.Y:
                    fwd = Vector3.up;
                    break;
                case Axis.Z:
                    fwd = Vector3.forward;
                    break;
            }

            // Orthogonal takes the largest size on each axis. Otherwise sizes are summed along fwd
            // with a gap between items; for two items 2 wide on X with gap 1, the length is 2+2+1
            // = 5. The Max call keeps the other axes at least as large as the biggest item.
            if (Direction == solnerex.core.direction.Direction.Orthogonal) {
                for (var i = 0; i < Items.Count; i++) {
                    totalSize = Vector3.Max(totalSize, Items[i].size);
                }
            } else {
                for (var i = 0; i < Items.Count; i++) {
                    totalSize += Vector3.Scale(Items[i].size, fwd);
                    totalSize = Vector3.Max(totalSize, Items[i].size);

                    if (i > 0) {
                        totalSize += Vector3.Scale(gap3, fwd);
                    }
                }
            }

            var s = solnerex.core.direction.DirectionUtil.ToScaler(Direction);
            var a = AlignUtil.ToScaler(Align);
            var dir = fwd * s;

            bounds.size = totalSize;
            // Scaling by fwd zeroes the other axes, so the bounds are shifted only along fwd, by
            // half the length times the alignment scaler.
            bounds.center = Vector3.Scale(totalSize, fwd) * a * 0.5f;

            for (int i = 0; i < Items.Count; i++) {
                var item = Items[i];
                var t = LocalTransform.IdentityTransform;

                var sz = item.size;
                // The position comes from the card's coordinates, not from i. For coordinates
                // (2,1), size (1,1,1.5) and gap 0.5 the offset is (2·1+2·0.5, 0, 1·1.5+1·0.5) =
                // (3, 0, 2).
                var offset = computeOffset(cards[i], sz, gap3);

                t.rotation = Quaternion.identity;
                // Shifts the item by half its size along dir and subtracts its center, so an item
                // of size 2 on +X with center 0 moves by 1.
                t.position = offset + Vector3.Scale(sz, dir * 0.5f) - item.center;
                transforms.Add(t);
            }
        }

        Vector3 computeOffset(EntityComponent card, Vector3 itemSize, Vector3 gap3) {
            // The tile's x goes to X and its y goes to Z; Y stays 0.
            var cp = card.GetOne<WaterTileData>().Coordinates;
            var coords = new Vector3(cp.x, 0, cp.y);
            return Vector3.Scale(itemSize, coords)
                 + Vector3.Scale(gap3, coords);
        }

        /// <summary>
        /// Keeps the list by reference and does not mark the layout dirty.
        /// </summary>
        public void SetCards(IVersionedList<EntityComponent> contents) {
            cards = contents;
        }

        /// <summary>
        /// Calls recalculateIfNeeded before returning the bounds from the latest recalculate.
        /// </summary>
        public override Bounds GetEncapsulatingBounds() {
            recalculateIfNeeded();
            return bounds;
        }
    }
}
