// Stand-in for the game engine's IEndDragHandler: a component told of OnEndDrag on its object.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
