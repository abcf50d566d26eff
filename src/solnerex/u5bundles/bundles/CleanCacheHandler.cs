/*
 * On start, removes the scene's BundleManager, clears the bundle cache and quits the application;
 * FindOrThrow throws if no BundleManager exists.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.U5bundles.bundlemanager;

namespace solnerex.u5bundles.bundles
{
    /// <summary>
    /// Cleans all items from the bundle cache
    /// </summary>
    public class CleanCacheHandler : MonoBehaviour
    {
        private void Start()
        {
            BundleManager bundleManager =  Finder.FindOrThrow<BundleManager>();

            Destroy(bundleManager);
            BundleCache.CleanCache();
            Application.Quit();
        }
    }
}
