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
    }
}
