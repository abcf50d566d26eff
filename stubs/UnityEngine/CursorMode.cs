// Stand-in for the game engine's CursorMode: how the system cursor is drawn.
namespace UnityEngine
{
    public enum CursorMode
    {
        Auto,
        ForceSoftware
    }
}
