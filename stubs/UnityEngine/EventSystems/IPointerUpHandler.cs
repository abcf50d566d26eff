// Stand-in for the game engine's IPointerUpHandler: called by the event system on pointer up.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
