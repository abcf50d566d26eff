// Stand-in for the game engine's MeshFilter: holds the mesh its object shows.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        private Mesh instanceMesh;

        public Mesh sharedMesh { get; set; }

        /// <summary>The filter's own copy of its shared mesh, made on first read.</summary>
        public Mesh mesh
        {
            get
            {
                if (instanceMesh == null && sharedMesh != null)
                    instanceMesh = Object.Instantiate(sharedMesh);
                return instanceMesh;
            }
            set { instanceMesh = value; sharedMesh = value; }
        }
    }
}
