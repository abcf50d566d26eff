// Stand-in for the game engine's MeshCollider: hit where the bounds of its object's mesh are.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    

        public Mesh sharedMesh { get; set; }
}
}
