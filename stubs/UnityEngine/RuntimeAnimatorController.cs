// Stand-in for the game engine's RuntimeAnimatorController: an asset an Animator runs; holds nothing.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
