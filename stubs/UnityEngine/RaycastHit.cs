// Stand-in for the game engine's RaycastHit: where a ray met a collider.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public float distance { get; set; }

        public Collider collider { get; set; }

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
