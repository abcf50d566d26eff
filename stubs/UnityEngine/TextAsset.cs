// Stand-in for the game engine's TextAsset: text shipped as an asset. No assets ship, so a loaded
// one is a blank placeholder with empty text.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; } = string.Empty;
    }
}
