// Stand-in for the game engine's IBeginDragHandler: a component told of OnBeginDrag on its object.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
