// Stand-in for the game engine's CombineInstance: one mesh and where it goes in a combined mesh.
namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }

        public Matrix4x4 transform { get; set; }
    }
}
