// Stand-in for the game engine's AnimatorControllerParameter: one parameter of an animator.
namespace UnityEngine
{
    public class AnimatorControllerParameter
    {
        public int nameHash { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }
}
