// Stand-in for the game engine's RenderTexture: a texture drawn into; nothing is drawn, so it stays blank.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public void DiscardContents() { }
    }
}
