// Stand-in for the game engine's two-argument UnityAction delegate.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
