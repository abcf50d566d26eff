// Stand-in for the game engine's SerializeField: marks a private field for the engine's serializer.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute
    {
    }
}
