// Stand-in for the game engine's GUIStyleState: the members the program calls.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }
}
