// Stand-in for the game engine's one-argument UnityAction delegate.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
}
