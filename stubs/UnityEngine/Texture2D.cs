// Stand-in for the game engine's Texture2D: a 2D image. Images are blank placeholders.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
    }
}
