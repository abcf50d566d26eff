// Stand-in for the game engine's MeshRenderer: draws its object's mesh (here: nothing).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
