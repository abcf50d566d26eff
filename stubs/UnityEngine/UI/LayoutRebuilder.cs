// Stand-in for the game engine's LayoutRebuilder: rebuilds a layout at once. The stand-in lays
// nothing out, so sizes stay as they were set.
namespace UnityEngine.UI
{
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }

        /// <summary>Marks a layout to be rebuilt at the end of the frame; nothing is laid out here.</summary>
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
        }
    }
}
