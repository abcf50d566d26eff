// Stand-in for the game engine's PropertyAttribute: marks a field for the engine's inspector.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : System.Attribute
    {
    }
}
