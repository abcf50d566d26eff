// Stand-in for the game engine's Resources: assets shipped with the program. There are no asset
// files; what is loaded is a blank placeholder of the asked type, named by its path.
namespace UnityEngine
{
    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
