/*
 * Runs the startup sequence that prepares asset bundles. It frees memory, fetches the manifest
 * version and then the manifest, and trims the caches against the manifest's bundle names. It then
 * preloads the manifest's preload bundles while reporting progress, and finally loads the
 * force-load bundle list. Each step runs as an interruptable subtask held in subtask, so an
 * interrupt or a bundle download error can stop it. A failure ends the command with State Complete
 * and an ErrorInfo in status, which callers read through Status.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.U5bundles.bundlemanager;
using solnerex.core.bundlemanager.commands;
using solnerex.core.bundles;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;

namespace solnerex.u5bundles.bundles
{
    public class PreloadBundles : Command, IHasProgress, IReceivesInterrupt, IFailable, IEnumerator
    {
        public enum States
        {
            INITIAL,
            LoadedManifestVersion,
            LoadedManifest,
            LoadedLoginBundles,
            LoadedPreloadBundles,
            Complete
        }

        private ErrorInfo status;
        private IAssetBundleConfig config;
        private InterruptableCommand subtask;

        private float percent;

        public PreloadBundles(IAssetBundleConfig config)
        {
            this.config = config;
        }

        public States State { get; private set; }

        public ErrorInfo Status()
        {
            return status;
        }

        protected override IEnumerator execute()
        {
            var freeMem = new FreeMemoryCommand();
            foreach (var step in freeMem)
            {
                yield return step;
            }
            percent = 0;
            var bundleManager = Finder.FindOrThrow<BundleManager>();
            var assetManager = Finder.FindOrThrow<AssetRequester>();
            // Once subscribed, any bundle download error during the remaining steps interrupts the
            // current subtask through handleBundleDownloadError.
            bundleManager.HandleBundleError += handleBundleDownloadError;
            assetManager.Reset(config);
            // The manifest-version load and the manifest load share one BundleConfig. It is built
            // from the bundle manager's URLs and platform folder and the requester's anti-cache
            // setting.
            var bundleConfig = new BundleConfig()
            {
                AssetURL = bundleManager.AssetURL,
                VersionURL = bundleManager.VersionURL,
                PlatformFolder = bundleManager.PlatformFolder,
                AntiCacheMechanism = assetManager.antiCacheMechanism
            };

            var loadVersion = new LoadManifestVersion(bundleConfig);
            subtask = loadVersion.WithInterrupt();
            foreach (var step in subtask)
            {
                yield return step;
            }
            if (!loadVersion.Success)
            {
                displayError(bundleManager, loadVersion.Status());
                yield break;
            }
            State = States.LoadedManifestVersion;

            var loadManifest = new LoadManifest(bundleConfig, loadVersion.ManifestInfo, bundleManager);
            subtask = loadManifest.WithInterrupt();
            foreach (var step in subtask)
            {
                yield return step;
            }
            if (!loadManifest.Success)
            {
                displayError(bundleManager, loadManifest.Status());
                yield break;
            }

            // Once the manifest is known, the bundle cache is cleaned against its bundle names.
            // Any AssetCacheProvider's cache is also emptied, so later lookups do not hit entries
            // loaded earlier.
            BundleCache.CleanCache(bundleManager.BundleNames, false);

            AssetCacheProvider imageCache;
            if(Finder.TryFind(out imageCache))
            {
                imageCache.ClearCache();
            }

            State = States.LoadedManifest;
            var preload = new PreloadAssetBundles(loadManifest.Manifest.preloadBundles, bundleManager, assetManager);
            subtask = preload.WithInterrupt();
            // Progress comes only from this step: percent follows the preload's percent on each
            // step and is set to 1 once the preload succeeds.
            foreach (var step in subtask)
            {
                percent = preload.GetPercent();
                yield return step;
            }
            if (!preload.Success)
            {
                displayError(bundleManager, new System.Exception(preload.Error));
                yield break;
            }
            percent = 1;
            State = States.LoadedPreloadBundles;

            // The force-load list step has no success check; State becomes Complete when it ends.
            subtask = new LoadForceLoadBundleList(bundleManager).WithInterrupt();
            foreach (var step in subtask)
            {
                yield return step;
            }

            State = States.Complete;
        }

        /// <summary>
        /// Handles only the first error: it unsubscribes itself, interrupts the running subtask and
        /// records the error as the result.
        /// </summary>
        private void handleBundleDownloadError(ErrorInfo error)
        {
            var bundleManager = Finder.FindOrThrow<BundleManager>();
            bundleManager.HandleBundleError -= handleBundleDownloadError;
            if (subtask != null)
            {
                subtask.Interrupt();
            }
            State = States.Complete;
            status = error;
        }

        /// <summary>
        /// After a failed step, destroys the bundle manager component and ends with the given
        /// error.
        /// </summary>
        private void displayError(BundleManager bundleManager, ErrorInfo error)
        {
            Object.Destroy(bundleManager);
            State = States.Complete;
            status = error;
        }

        public float GetPercent()
        {
            return percent;
        }

        /// <summary>
        /// An interrupt is recorded as a user cancellation only once a subtask has started; before
        /// that, nothing is recorded.
        /// </summary>
        void IReceivesInterrupt.Interrupted()
        {
            if (subtask != null)
            {
                subtask.Interrupt();
                State = States.Complete;
                status = ErrorInfo.USER;
            }
        }

        bool IFailable.Completed
        {
            get { return Completed; }
        }
    }
}
