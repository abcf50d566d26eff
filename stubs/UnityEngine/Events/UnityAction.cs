// Stand-in for the game engine's UnityAction delegates.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
