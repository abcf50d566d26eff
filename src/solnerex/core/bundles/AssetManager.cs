using UnityEngine;
using Object = UnityEngine.Object;

namespace solnerex.core.bundles
{
    /// <summary>
    /// Starts asset and bundle requests against the bundle manager and runs them as its own
    /// coroutines.
    /// </summary>
    public class AssetManager : MonoBehaviour
    {
        /// <summary>
        /// Appended to manifest URLs so that no web cache answers with an old file.
        /// </summary>
        public string antiCacheMechanism = string.Empty;

        private AssetBundleManager bundleManager;

        public static AssetManager Find()
        {
            return Finder.FindOrThrow<AssetManager>();
        }

        private AssetBundleManager bundles
        {
            get
            {
                if (bundleManager == null)
                {
                    bundleManager = Finder.FindOrThrow<AssetBundleManager>();
                }
                return bundleManager;
            }
        }

        public bool Initialized { get { return bundles.Initialized; } }

        public AssetRequest<T> Get<T>(string assetName, RequestPriority priority, string defaultAsset = null, bool asyncGet = true) where T : Object
        {
            var request = new AssetRequest<T>(assetName, priority, bundles, defaultAsset, asyncGet);
            StartCoroutine(request);
            return request;
        }

        public BundleRequest Get(string bundleName, RequestPriority priority)
        {
            var request = new BundleRequest(bundleName, priority, bundles);
            StartCoroutine(request);
            return request;
        }
    }
}
