// Stand-in for the game engine's IPointerExitHandler: a component told of a pointer exit on its object.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
