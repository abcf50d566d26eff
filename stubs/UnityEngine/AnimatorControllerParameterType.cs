// Stand-in for the game engine's AnimatorControllerParameterType: the kinds of animator parameter.
namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }
}
