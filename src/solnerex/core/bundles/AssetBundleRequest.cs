using UnityEngine;
using Object = UnityEngine.Object;

namespace solnerex.core.bundles
{
    /// <summary>
    /// One bundle file, shared by every request for an asset in it. The bundle manager downloads
    /// it; when the last holder disposes it, its bundle is unloaded and the cleanup handler runs.
    /// </summary>
    public sealed class AssetBundleRequest : RefCounted<AssetBundleRequest>
    {
        readonly bool unloadAllLoadedObjects;

        /// <param name="url">The local path or download URL; the requester keys its requests by it.</param>
        public AssetBundleRequest(string url, int version, uint crc, CleanupHandler handler, string environment, string pathMap, bool unloadAllLoadedObjects)
            : base(handler)
        {
            this.url = url;
            Version = version;
            this.unloadAllLoadedObjects = unloadAllLoadedObjects;
            Error = null;
        }

        public string url { get; private set; }
        public int Version { get; private set; }
        public bool IsVersionCached { get { return Caching.IsVersionCached(url, Version); } }

        public bool Loading { get; internal set; }
        public bool Loaded { get; internal set; }
        public string Error { get; set; }
        public AssetBundle AssetBundle { get; set; }

        /// <summary>
        /// The download in progress; null before and after it.
        /// </summary>
        public WWW currentWWW { get; set; }

        public WWW GetWWW()
        {
            currentWWW = new WWW(url);
            return currentWWW;
        }

        public float GetProgress()
        {
            if (Loaded)
            {
                return 1f;
            }
            return currentWWW != null ? currentWWW.progress : 0f;
        }

        public Object Get(string assetName)
        {
            return AssetBundle.LoadAsset(assetName);
        }

        public UnityEngine.AssetBundleRequest GetAsync(string assetName)
        {
            return AssetBundle.LoadAssetAsync(assetName);
        }

        protected override void free()
        {
            if (AssetBundle != null)
            {
                AssetBundle.Unload(unloadAllLoadedObjects);
                AssetBundle = null;
            }
        }

        public override string ToString()
        {
            return string.Format("AssetBundleRequest {0} v{1} (refs {2}, loaded {3})", url, Version, RefCount, Loaded);
        }
    }
}
