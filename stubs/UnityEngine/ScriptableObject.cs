// Stand-in for the game engine's ScriptableObject: a data object kept as an asset, not on a
// GameObject.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
