/*
 * Destroys the scene's AssetBundleManager, waits frame by frame until Unity's Caching.CleanCache
 * reports success, then force-quits the application.
 */
using System.Collections;
using solnerex.core.bundles;
using solnerex.core.client;
using UnityEngine;

namespace solnerex.core.bundlemanager {
    public class CleanCacheHandler : MonoBehaviour {
        IEnumerator Start() {
            AssetBundleManager bundleManager = Finder.FindOrThrow<AssetBundleManager>();
            Destroy(bundleManager);
            while (!Caching.CleanCache()) {
                yield return null;
            }
            ExitApplicationControl.GlobalForceQuit();
        }
    }
}
