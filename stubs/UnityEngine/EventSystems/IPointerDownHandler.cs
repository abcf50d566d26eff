// Stand-in for the game engine's IPointerDownHandler: called by the event system on pointer down.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
