using UnityEngine;

namespace solnerex.core.camera
{
    public static class CameraExtensions
    {
        /// <summary>
        /// The world size of the camera's whole view at the given distance in front of it.
        /// </summary>
        public static Vector2 CameraSizeAtDepth(this Camera camera, float depth)
        {
            float height = camera.orthographic
                ? camera.orthographicSize * 2f
                : 2f * depth * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(height * camera.aspect, height);
        }
    

        /// <summary>
        /// The screen rect that the element's size, centred on its origin, covers in this camera.
        /// </summary>
        public static ScreenRect ElementScreenRect(this Camera camera, IDWDElement element)
        {
            return screenRect(camera, element.transform, new Bounds(Vector3.zero, element.Size));
        }

        public static ScreenRect ElementScreenRect(this Camera camera, MonoBounds element)
        {
            return screenRect(camera, element.transform, element.Bounds);
        }

        /// <summary>
        /// The smallest screen rect holding all eight corners of the local bounds.
        /// </summary>
        private static ScreenRect screenRect(Camera camera, Transform transform, Bounds bounds)
        {
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
            Vector2 max = new Vector2(float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? bounds.min.x : bounds.max.x, (i & 2) == 0 ? bounds.min.y : bounds.max.y, (i & 4) == 0 ? bounds.min.z : bounds.max.z);
                Vector3 screen = camera.WorldToScreenPoint(transform.TransformPoint(corner));
                min = new Vector2(Mathf.Min(min.x, screen.x), Mathf.Min(min.y, screen.y));
                max = new Vector2(Mathf.Max(max.x, screen.x), Mathf.Max(max.y, screen.y));
            }
            return new ScreenRect(min.x, min.y, max.x - min.x, max.y - min.y);
        }
}
}
