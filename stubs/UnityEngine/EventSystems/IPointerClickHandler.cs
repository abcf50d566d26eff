// Stand-in for the game engine's IPointerClickHandler: a component told of a pointer click on its object.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
