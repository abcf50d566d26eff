// Stand-in for the game engine's ExecuteInEditMode: lets a behaviour run in the editor too.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : System.Attribute
    {
    }
}
