using UnityEngine;
using cardinal.layout;

namespace game.src.match.history
{
    // Creates a MonoBounds object sized to the union of all the supplied children. Useful for
    // cases where there may be multiple visible representations, but want them to count as a
    // single element for the purposes of layout, etc.
    //
    public class MonoBoundsAsUnion : MonoBounds
    {
        [SerializeField]
        private MonoBounds[] children = new MonoBounds[0];

        private Bounds bounds;

        public override Bounds Bounds
        {
            get
            {
                updateBounds();
                return bounds;
            }
        }

        private void updateBounds()
        {
            if (null == children || 0 == children.Length)
            {
                // With no children the bounds are zero-sized at the local origin.
                bounds.size = Vector3.zero;
                bounds.center = Vector3.zero;
            }
            else
            {
                var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                var max = new Vector3(float.MinValue, float.MinValue, float.MinValue);

                foreach (var child in children)
                {
                    // Inactive children are excluded, so hidden variants do not enlarge the union.
                    if (child.gameObject.activeInHierarchy)
                    {
                        var localBounds = child.LocalToGlobalBounds();

                        min = Vector3.Min(min, localBounds.min);
                        max = Vector3.Max(max, localBounds.max);
                    }
                }

                // With no active children min and max stay at the float extremes, so the result is
                // not meaningful.
                min = transform.InverseTransformPoint(min);
                max = transform.InverseTransformPoint(max);

                bounds.center = (min + max) * 0.5f;
                // Abs guards against a transform with negative scale swapping min and max.
                bounds.size = (max - min).Abs();
            }
        }
    }
}
