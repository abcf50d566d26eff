// Stand-in for the game engine's Texture: image data. Images are blank placeholders.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }
}
