// Stand-in for the game engine's ISubmitHandler: a component told of OnSubmit on its object.
namespace UnityEngine.EventSystems
{
    public interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData eventData);
    }
}
