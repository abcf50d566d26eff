// Stand-in for the game engine's Caching: the store of downloaded archives. The stand-in keeps no
// archives between downloads, so nothing is ever cached and cleaning always succeeds.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready { get { return true; } }

        public static bool IsVersionCached(string url, int version)
        {
            return false;
        }

        public static bool CleanCache()
        {
            return true;
        }

        public static bool ClearAllCachedVersions(string assetBundleName)
        {
            return true;
        }
    }
}
