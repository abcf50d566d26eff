// Stand-in for the game engine's ISelectHandler: a component told of OnSelect on its object.
namespace UnityEngine.EventSystems
{
    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }
}
