// Stand-in for the game engine's Shader: named only; nothing is drawn.
namespace UnityEngine
{
    public class Shader : Object
    {
    }
}
