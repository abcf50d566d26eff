// Stand-in for the game engine's IMECompositionMode: whether the input method editor composes text.
namespace UnityEngine
{
    public enum IMECompositionMode
    {
        Auto,
        On,
        Off
    }
}
