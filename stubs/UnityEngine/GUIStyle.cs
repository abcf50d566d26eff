// Stand-in for the game engine's GUIStyle: the members the program calls.
namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();

        public int fontSize { get; set; }
    }
}
