// Stand-in for the game engine's IPointerEnterHandler: called by the event system on pointer enter.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
