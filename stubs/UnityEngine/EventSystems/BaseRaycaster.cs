// Stand-in for the game engine's BaseRaycaster: finds what a pointer is over; nothing is hit here.
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
