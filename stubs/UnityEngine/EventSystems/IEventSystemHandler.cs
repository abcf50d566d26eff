// Stand-in for the game engine's IEventSystemHandler: the base of the event system's handler interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
