// Stand-in for the game engine's IPointerEnterHandler: a component told of a pointer enter on its object.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
