using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.bundles
{
    /// <summary>
    /// Knows the bundles of the cached manifest and downloads bundle files for the requests on
    /// it, at most the config's MaxConcurrentRequests at a time, higher priorities first.
    /// Subclasses keep the manifest's descriptors.
    /// </summary>
    public abstract class AssetBundleManager : MonoBehaviour
    {
        public bool UseVerboseLogging = false;

        private IAssetBundleConfig config;
        private readonly List<AssetBundleRequest>[] queued = { new List<AssetBundleRequest>(), new List<AssetBundleRequest>(), new List<AssetBundleRequest>() };
        private int downloading;

        public bool Initialized { get; private set; }
        public bool EncounteredError { get; set; }
        public int ManifestVersion { get; private set; }
        public IList<string> PreloadBundles { get; private set; }
        private IList<string> forceLoadBundles = new string[0];

        public string AssetURL { get { return config.AssetURL; } }
        public string VersionURL { get { return config.VersionURL; } }
        public bool UseVersionedAssetNames { get { return config.UseVersionedAssetNames; } }
        public string PlatformFolder { get { return requester.PlatformFolder; } }

        protected abstract IEnumerable<string> getAllBundleNames();
        protected abstract IList<string> getLocales(string name);
        protected abstract void setBundle(AssetBundleDescriptorV3 descriptor);
        protected abstract IAssetBundle getDescriptorForBundle(string name);
        protected abstract string getFullBundleName(string namePart);
        protected abstract IList<string> assetsInBundle(string name);
        protected abstract bool doesBundleExitsInManifest(string name);
        protected abstract void clear();
        protected abstract void init();
        protected abstract IAssetManagerRequester requester { get; }
        protected abstract int BundleCount { get; }
        protected abstract void BeginCache();
        protected abstract void EndCache();

        /// <summary>
        /// Takes a new config and forgets the manifest; requests wait until one is cached again.
        /// </summary>
        public void Reset(IAssetBundleConfig config)
        {
            this.config = config;
            config.InitConfig();
            Initialized = false;
            clear();
            init();
        }

        /// <summary>
        /// Takes in the manifest's bundles, each for the current locale when it has one and for
        /// en_US otherwise. A new manifest also drops the requests made under the old one.
        /// </summary>
        public void cacheManifest(AssetBundleManifestV3 manifest, bool isNewManifest)
        {
            if (isNewManifest)
            {
                requester.Cleanup();
            }
            BeginCache();
            clear();
            requester.Reset();
            foreach (AssetBundleDescriptorV3 descriptor in manifest.bundles)
            {
                descriptor.Locale = descriptor.HasLocale(TextLocalization.CurrentLocale) ? TextLocalization.CurrentLocale : TextLocalization.Locale.en_US;
                string localeString = descriptor.Locale.ToString();
                descriptor.pathMap = AssetBundleUtil.GetPathMap(descriptor.Locale, localeString, descriptor.name);
                descriptor.alt_pathMap = AssetBundleUtil.GetAltPathMap(descriptor.Locale, localeString, descriptor.name);
                setBundle(descriptor);
            }
            EndCache();
            ManifestVersion = manifest.version;
            PreloadBundles = new List<string>(manifest.preloadBundles ?? new string[0]);
            forceLoadBundles = new List<string>(manifest.forceloadBundles ?? new string[0]);
            Initialized = true;
        }

        public bool DoesAssetExistInManifest(string name)
        {
            return requester.DoesAssetExistInManifest(name);
        }

        public bool DoesBundleExitsInManifest(string name)
        {
            return !string.IsNullOrEmpty(name) && doesBundleExitsInManifest(name);
        }

        public IAssetBundle GetDescriptorForBundle(string name)
        {
            return getDescriptorForBundle(name);
        }

        /// <summary>
        /// The request for the bundle that holds the asset, or null for an asset in no bundle. The
        /// caller disposes it.
        /// </summary>
        public AssetBundleRequest requestAsset(string assetName)
        {
            return requester.RequestAsset(assetName, releaseRequest);
        }

        public AssetBundleRequest requestManifestBundle(string bundleName)
        {
            return requester.RequestManifestBundle(getDescriptorForBundle(bundleName), releaseRequest);
        }

        void releaseRequest(AssetBundleRequest request)
        {
            requester.RemoveRequest(request.url);
        }

        /// <summary>
        /// Queues the request's download unless it is loaded or on its way. Immediate requests
        /// start at once, past the limit.
        /// </summary>
        public void Load(AssetBundleRequest request, RequestPriority priority)
        {
            if (request.Loaded || request.Loading)
            {
                return;
            }
            request.Loading = true;
            if (priority == RequestPriority.Immediate)
            {
                StartCoroutine(download(request));
            }
            else
            {
                queued[(int)priority].Add(request);
                startQueued();
            }
        }

        void Update()
        {
            startQueued();
        }

        void startQueued()
        {
            for (int p = queued.Length - 1; p >= 0; p--)
            {
                while (queued[p].Count > 0 && downloading < config.MaxConcurrentRequests)
                {
                    AssetBundleRequest next = queued[p][0];
                    queued[p].RemoveAt(0);
                    StartCoroutine(download(next));
                }
            }
        }

        IEnumerator download(AssetBundleRequest request)
        {
            downloading++;
            yield return new DownloadAssetBundleCommand(UseVerboseLogging, request);
            downloading--;
            request.Loading = false;
            request.Loaded = true;
        }

        public virtual void HandleError(string request, string reason)
        {
            config.HandleError(request, reason);
        }

        public void HandleReattempt(string request, int number, string status)
        {
            config.HandleReattempt(request, number, status);
        }

        /// <summary>
        /// Starts loading the bundles the manifest names to load after the preload.
        /// </summary>
        public void LoadForceLoadBundleList()
        {
            AssetManager assets = AssetManager.Find();
            foreach (string bundle in forceLoadBundles)
            {
                assets.Get(bundle, RequestPriority.Normal);
            }
        }

        void OnDestroy()
        {
            if (config != null)
            {
                requester.Cleanup();
            }
        }
    }
}
