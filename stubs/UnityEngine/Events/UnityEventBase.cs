// Stand-in for the game engine's UnityEventBase: what every UnityEvent is. Its listeners here are
// all added at run time (the engine's runtime listeners), which a copied object does not keep.
namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
    }
}
