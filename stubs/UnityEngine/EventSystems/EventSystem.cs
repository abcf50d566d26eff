// Stand-in for the game engine's EventSystem: the scene's input hub; the last one enabled is
// current.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        protected virtual void OnEnable()
        {
            current = this;
        }
    }
}
