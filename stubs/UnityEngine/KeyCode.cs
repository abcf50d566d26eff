// Stand-in for the game engine's KeyCode: the keys the program reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Tab = 9,
        Return = 13,
        Escape = 27,
        RightShift = 303,
        LeftShift = 304,
        F7 = 288,
        F8 = 289,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274
    }
}
