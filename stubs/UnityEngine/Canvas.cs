// Stand-in for the game engine's Canvas: the root of a UI tree; nothing is drawn here.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public Camera worldCamera { get; set; }

        public bool overrideSorting { get; set; }

        public int sortingOrder { get; set; }

        public float scaleFactor { get; set; } = 1f;
    }
}
