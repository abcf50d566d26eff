// Stand-in for the game engine's IInitializePotentialDragHandler: a component told of OnInitializePotentialDrag on its object.
namespace UnityEngine.EventSystems
{
    public interface IInitializePotentialDragHandler : IEventSystemHandler
    {
        void OnInitializePotentialDrag(PointerEventData eventData);
    }
}
