/*
 * Reports a RectTransform's rect as Unity Bounds. The center and size come from rect in the
 * transform's local space, and z stays zero. The RectTransform cast is cached the first time the
 * property is read.
 */
using UnityEngine;

namespace cardinal.layout
{
    [RequireComponent(typeof(RectTransform))]
    public class RectTransformBounds : MonoBounds
    {
        private RectTransform rt;
        public RectTransform RectTransform
        {
            get
            {
                if (rt == null)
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
            Bounds ret = new Bounds();
            // A null transform gives an empty Bounds at the origin.
            if (rt != null)
            {
                ret.center = rt.rect.center;
                ret.size = rt.rect.size;
            }
            return ret;
        }
    }
}
