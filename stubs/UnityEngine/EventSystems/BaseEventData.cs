// Stand-in for the game engine's BaseEventData: an event of the event system.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
            currentInputModule = eventSystem;
        }

        internal EventSystem currentInputModule { get; private set; }

        public bool used { get; private set; }

        public void Use()
        {
            used = true;
        }
    }
}
