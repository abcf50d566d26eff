// Stand-in for the game engine's GUIUtility: the members the program calls.
namespace UnityEngine
{
    public static class GUIUtility
    {
        /// <summary>The copy buffer: kept within the running program here.</summary>
        public static string systemCopyBuffer { get; set; }
    }
}
