/*
 * Lines the items up on the x axis, each one starting where the previous item's width plus the gap
 * ended. Positions are scaled by DirectionUtil.ToScaler of Direction. The serialized gap and
 * direction are copied into the inner AxisLayout before each read. Its setters mark it dirty only
 * when a value changes, so positions are recalculated lazily on the next read.
 */
using solnerex.core.direction;
using UnityEngine;

namespace solnerex.core.layout
{
    /// <summary>
    /// Lines its items up along the area's x axis from its origin, each one gap after the one
    /// before it, running the way of Direction.
    /// </summary>
    public class SimpleAxisArea : LayoutArea
    {
        [SerializeField] float gap = 0;
        [SerializeField] Direction direction = Direction.Positive;

        private readonly AxisLayout axis = new AxisLayout();

        public Direction Direction
        {
            get { return direction; }
            // The new value reaches the layout only on the next read of Transforms, Version,
            // GetLayout or Bounds, through applyFieldsToLayout.
            set { direction = value; }
        }

        protected override ILayout layout
        {
            get { return axis; }
        }

        protected override void applyFieldsToLayout()
        {
            axis.Gap = gap;
            axis.Direction = direction;
        }

        private class AxisLayout : OnDemandLayout
        {
            private float _Gap;
            private Direction _Direction = Direction.Positive;

            public float Gap
            {
                get { return _Gap; }
                set
                {
                    if (_Gap != value)
                    {
                        _Gap = value;
                        markDirty();
                    }
                }
            }

            public Direction Direction
            {
                get { return _Direction; }
                set
                {
                    if (_Direction != value)
                    {
                        _Direction = value;
                        markDirty();
                    }
                }
            }

            protected override void recalculate()
            {
                transforms.Clear();
                float sign = DirectionUtil.ToScaler(Direction);
                float along = 0;
                for (int i = 0; i < Items.Count; i++)
                {
                    LocalTransform t = LocalTransform.IdentityTransform;
                    // Positions are item origins, not centres. With a sign of 1, widths 2 and 3
                    // and a gap of 1, the items sit at x 0 and 3.
                    t.position = Vector3.right * (sign * along);
                    transforms.Add(t);
                    // Only the width (size.x) advances the cursor. The gap added after the last
                    // item has no effect, since nothing follows it.
                    along += Items[i].size.x + Gap;
                }
            }

            public override Bounds GetEncapsulatingBounds()
            {
                Bounds bounds = new Bounds();
                for (int i = 0; i < Items.Count; i++)
                {
                    // Each box is the item's centre moved by its position, so an item whose centre
                    // is off its origin shifts the bounds. An empty list returns the default
                    // Bounds.
                    Bounds item = new Bounds(Transforms[i].position + Items[i].center, Items[i].size);
                    if (i == 0)
                        bounds = item;
                    else
                        bounds.Encapsulate(item);
                }
                return bounds;
            }
        }
    }
}
