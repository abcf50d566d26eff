// Stand-in for the game engine's SerializeField: has the engine (and JsonUtility) save a
// non-public field.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class SerializeField : System.Attribute
    {
    }
}
