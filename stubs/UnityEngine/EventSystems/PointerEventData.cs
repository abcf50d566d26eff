// Stand-in for the game engine's PointerEventData: which pointer (mouse button or touch) acted.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        /// <summary>Negative for the mouse (-1 left, -2 right, -3 middle), else the touch id.</summary>
        public int pointerId { get; set; }

        public InputButton button { get; set; }
    }
}
