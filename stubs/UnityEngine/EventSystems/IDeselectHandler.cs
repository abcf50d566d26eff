// Stand-in for the game engine's IDeselectHandler: a component told of OnDeselect on its object.
namespace UnityEngine.EventSystems
{
    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }
}
