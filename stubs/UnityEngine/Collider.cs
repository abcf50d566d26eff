// Stand-in for the game engine's Collider: a shape rays can hit.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public abstract bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance);
    }
}
