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
    

        /// <summary>The hits within maxDistance on the layers of layerMask.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            return RaycastAll(ray).Where(h => h.distance <= maxDistance && ((1 << h.collider.gameObject.layer) & layerMask) != 0).ToArray();
        }

        /// <summary>The nearest hit within maxDistance on the layers of layerMask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }

        /// <summary>Whether anything on the layers of layerMask lies within maxDistance along the ray.</summary>
        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            return RaycastAll(ray, maxDistance, layerMask).Length > 0;
        }
}
}
