// Stand-in for the game engine's Camera: draws nothing, but places its view in the world and on the
// screen the way the engine does (perspective or orthographic, looking along its transform's z).
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public float fieldOfView { get; set; } = 60f;

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        /// <summary>The part of the screen drawn to, from 0 to 1 on both axes.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        public float aspect
        {
            get
            {
                Rect pixels = pixelRect;
                return pixels.width / pixels.height;
            }
        }

        /// <summary>Half the view's height at one unit ahead (perspective) or in all (orthographic).</summary>
        private float halfHeight(float depth)
        {
            return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            float h = halfHeight(nearClipPlane);
            Vector3 local = new Vector3((position.x * 2f - 1f) * h * aspect, (position.y * 2f - 1f) * h, nearClipPlane);
            Vector3 origin = transform.position + transform.rotation * local;
            Vector3 direction = orthographic ? transform.rotation * Vector3.forward : origin - transform.position;
            return new Ray(origin, direction);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = halfHeight(local.z);
            Rect pixels = pixelRect;
            float nx = local.x / (h * aspect);
            float ny = local.y / h;
            return new Vector3(pixels.x + (nx + 1f) * 0.5f * pixels.width, pixels.y + (ny + 1f) * 0.5f * pixels.height, local.z);
        }
    
        public Ray ScreenPointToRay(Vector3 position)
        {
            Rect pixels = pixelRect;
            return ViewportPointToRay(new Vector3((position.x - pixels.x) / pixels.width, (position.y - pixels.y) / pixels.height, position.z));
        }

        /// <summary>The world point at a viewport position (0 to 1) and a depth (z) ahead of the camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = halfHeight(position.z);
            Vector3 local = new Vector3((position.x * 2f - 1f) * h * aspect, (position.y * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            return ViewportToWorldPoint(new Vector3((position.x - pixels.x) / pixels.width, (position.y - pixels.y) / pixels.height, position.z));
        }
    

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.gameObject.tag == "MainCamera"); }
        }

        /// <summary>Every enabled camera in the scene.</summary>
        public static Camera[] allCameras
        {
            get { return FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray(); }
        }

        /// <summary>The viewport position (0 to 1) of a world point, z its depth ahead of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            Vector3 screen = WorldToScreenPoint(position);
            return new Vector3((screen.x - pixels.x) / pixels.width, (screen.y - pixels.y) / pixels.height, screen.z);
        }

        /// <summary>The screen position of a viewport position (0 to 1), z kept.</summary>
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            return new Vector3(pixels.x + position.x * pixels.width, pixels.y + position.y * pixels.height, position.z);
        }
}
}
