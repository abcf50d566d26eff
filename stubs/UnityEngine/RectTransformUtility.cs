// Stand-in for the game engine's RectTransformUtility: rectangle helpers for the UI.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>The bounds of a RectTransform and all the RectTransforms below it, in its own space.</summary>
        public static Bounds CalculateRelativeRectTransformBounds(Transform trans)
        {
            var corners = new Vector3[4];
            Bounds? bounds = null;
            foreach (var child in trans.GetComponentsInChildren<RectTransform>())
            {
                child.GetWorldCorners(corners);
                foreach (var corner in corners)
                {
                    var point = new Bounds(trans.InverseTransformPoint(corner), Vector3.zero);
                    if (bounds == null)
                        bounds = point;
                    else
                    {
                        Bounds grown = bounds.Value;
                        grown.Encapsulate(point);
                        bounds = grown;
                    }
                }
            }
            return bounds ?? new Bounds(Vector3.zero, Vector3.zero);
        }
    }
}
