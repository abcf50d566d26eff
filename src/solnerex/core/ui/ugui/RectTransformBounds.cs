/*
 * Reports a RectTransform's rect as a Bounds in the transform's local space, recomputed on every
 * read. The z center and z size are always 0.
 */
using UnityEngine;

namespace solnerex.core.ui.ugui
{

    [RequireComponent(typeof(RectTransform))]
    public class RectTransformBounds : MonoBounds
    {
        private RectTransform rt;

        public RectTransform RectTransform
        {
            get
            {
                if( rt == null )
                {
                    rt = (RectTransform)transform;
                }
                return rt;
            }
        }

        public override Bounds Bounds
        {
            get
            {
                return CalculateBounds(RectTransform);
            }
        }

        public static Bounds CalculateBounds(RectTransform rt)
        {
            // A null transform yields a default Bounds, with zero center and zero size.
            Bounds b = new Bounds();

            if( rt != null )
            {
                b.center = rt.rect.center;
                b.size = rt.rect.size;
            }

            return b;
        }
    }

}
