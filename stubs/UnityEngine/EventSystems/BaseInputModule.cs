// Stand-in for the game engine's BaseInputModule: the base of the input modules an EventSystem
// runs; the stand-in's EventSystem handles the pointer itself.
namespace UnityEngine.EventSystems
{
    public abstract class BaseInputModule : UIBehaviour
    {
    }
}
