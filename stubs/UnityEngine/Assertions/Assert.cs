// Stand-in for the game engine's assertion helpers; the files in the build open this namespace
// without calling its members yet.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
