// Stand-in for the game engine's TextGenerationSettings: how a text is laid out in a rect.
namespace UnityEngine
{
    public struct TextGenerationSettings
    {
        public int fontSize;
        public float scaleFactor;
        public bool resizeTextForBestFit;
        public Vector2 generationExtents;
    }
}
