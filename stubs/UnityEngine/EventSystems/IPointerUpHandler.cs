// Stand-in for the game engine's IPointerUpHandler: a component told of a pointer up on its object.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
