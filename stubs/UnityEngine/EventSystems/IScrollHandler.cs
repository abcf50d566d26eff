// Stand-in for the game engine's IScrollHandler: a component told of OnScroll on its object.
namespace UnityEngine.EventSystems
{
    public interface IScrollHandler : IEventSystemHandler
    {
        void OnScroll(PointerEventData eventData);
    }
}
