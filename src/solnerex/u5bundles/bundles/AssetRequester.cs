using solnerex.core;
using solnerex.core.bundles;
using Object = UnityEngine.Object;

namespace solnerex.u5bundles.bundles
{
    /// <summary>
    /// The asset manager under the name the cached asset references find it by.
    /// </summary>
    public class AssetRequester : AssetManager
    {
        public new static AssetRequester Find()
        {
            return Finder.FindOrThrow<AssetRequester>();
        }

        /// <summary>
        /// baseAssetName is the name the caller caches the asset under; the request loads
        /// assetName.
        /// </summary>
        public AssetRequest<T> Get<T>(string assetName, RequestPriority priority, string defaultAsset, bool asyncGet, string baseAssetName) where T : Object
        {
            return Get<T>(assetName, priority, defaultAsset, asyncGet);
        }

        /// <summary>
        /// Hands the bundle manager a new config; it forgets its manifest until one is cached again.
        /// </summary>
        public void Reset(IAssetBundleConfig config)
        {
            Finder.FindOrThrow<AssetBundleManager>().Reset(config);
        }
    }
}
