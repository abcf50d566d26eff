// Stand-in for the game engine's HideInInspector: keeps a field out of the engine's inspector.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class HideInInspector : System.Attribute
    {
    }
}
