// Stand-in for the game engine's IPointerDownHandler: a component told of a pointer down on its object.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
