// Stand-in for the game engine's ICanvasRaycastFilter: a UI element that decides where it can be hit.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
