/*
 * Stacks the items of a layout area from its origin, placing item i at the offset times i with an
 * identity rotation. The serialized offset is copied into the inner PileLayout before each read.
 * Its setter marks the layout dirty only on a real change, so a new offset causes one
 * recalculation.
 */
using UnityEngine;

namespace solnerex.core.layout
{
    /// <summary>
    /// Piles its items up from the area's origin, each one offset from the one below it.
    /// </summary>
    public class PileArea : LayoutArea
    {
        [SerializeField] Vector3 offset = Vector3.up;

        private readonly PileLayout pile = new PileLayout();

        public ILayout Layout
        {
            get
            {
                applyFieldsToLayout();
                return pile;
            }
        }

        protected override ILayout layout
        {
            get { return pile; }
        }

        protected override void applyFieldsToLayout()
        {
            pile.Offset = offset;
        }

        private class PileLayout : OnDemandLayout
        {
            private Vector3 _Offset;

            public Vector3 Offset
            {
                get { return _Offset; }
                set
                {
                    if (_Offset != value)
                    {
                        _Offset = value;
                        markDirty();
                    }
                }
            }

            protected override void recalculate()
            {
                transforms.Clear();
                for (int i = 0; i < Items.Count; i++)
                {
                    LocalTransform t = LocalTransform.IdentityTransform;
                    // With the default offset (0,1,0), items 0, 1 and 2 sit at y 0, 1 and 2,
                    // whatever their sizes.
                    t.position = Offset * i;
                    transforms.Add(t);
                }
            }

            public override Bounds GetEncapsulatingBounds()
            {
                // With no items, the default empty Bounds at the origin is returned.
                Bounds bounds = new Bounds();
                for (int i = 0; i < Items.Count; i++)
                {
                    // The first item's box seeds the result, so the origin is not pulled in unless
                    // an item covers it. Reading Transforms rather than transforms runs any
                    // pending recalculation first.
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
