// Stand-in for the game engine's IDragHandler: a component told of OnDrag on its object.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
