// Stand-in for the game engine's IPointerExitHandler: called by the event system on pointer exit.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
