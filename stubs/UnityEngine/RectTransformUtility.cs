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

        /// <summary>A world point on the screen; with no camera (a screen-space overlay canvas) world x/y are pixels.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }

        /// <summary>A screen point in the rectangle's local space, taken on the rectangle's own depth.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            float depth = rect.position.z;
            Vector3 world = cam == null ? new Vector3(screenPoint.x, screenPoint.y, depth) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, depth - cam.transform.position.z));
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}
