// Stand-in for the game engine's SerializeField: marks a private field the engine saves with the object.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class SerializeField : System.Attribute
    {
    }
}
