// Stand-in for the game engine's Physics: ray casts against the colliders of active objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in PlayerLoop.GameObjects.Where(g => g.activeInHierarchy))
            {
                foreach (var collider in go.components.OfType<Collider>())
                {
                    RaycastHit hit;
                    if (collider.enabled && collider.Raycast(ray, out hit, float.PositiveInfinity))
                        hits.Add(hit);
                }
            }
            return hits.ToArray();
        }
    }
}
