/*
 * Loads localization bundles and preloads asset bundles side by side through ExecuteParallel, each
 * wrapped so it can be interrupted, and reports their combined progress weighted by each command's
 * Count. It first maps localization names, optionally reformatted by locFormatter, to descriptors
 * from the bundle manager. It then forces a garbage collection and raises Unity's background
 * loading priority, restoring Normal when it finishes. As soon as either side has completed
 * without success, both are interrupted and the error is reported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.bundles;
using solnerex.core.commands;
using solnerex.core.data;
using UnityEngine;

namespace solnerex.core.bundlemanager.commands
{
    public class PreloadLocAndAssets : Command, IHasProgress, IReceivesInterrupt, IHasWeightedProgress
    {
        private readonly AssetBundleManager bundleManager;
        private readonly AssetManager assetManager;
        private readonly ReadOnlyCollection<string> assetBundles;
        private readonly ReadOnlyCollection<string> locBundles;
        private readonly ILocAssetFormatter locFormatter;
        private float percent = 0;

        private InterruptableCommand loadLocExec;
        private InterruptableCommand loadAssetsExec;

        public PreloadLocAndAssets(AssetBundleManager bundleManager, AssetManager assetManager,
            ICollection<string> assetBundles, ICollection<string> locBundles, ILocAssetFormatter locFormatter = null)
        {
            this.bundleManager = bundleManager;
            this.assetManager = assetManager;
            this.assetBundles = new List<string>(assetBundles).AsReadOnly();
            this.locBundles = new List<string>(locBundles).AsReadOnly();
            // The total used for weighting by a parent command, matching the two item counts.
            Count = assetBundles.Count + locBundles.Count;
            this.locFormatter = locFormatter;
        }

        public bool Success { get; private set; }
        public string Error { get; private set; }
        public float GetPercent()
        {
            return percent;
        }

        public int Count { get; private set; }

        protected override IEnumerator execute()
        {
            percent = 0;
            var locRequests = new Dictionary<string, IAssetBundle>();

            if (locFormatter == null)
            {
                foreach (string s in locBundles)
                {
                    locRequests.Add(s, bundleManager.GetDescriptorForBundle(s));
                }
            }
            else
            {
                foreach (string s in locBundles)
                {
                    // Keys use the formatted name while the descriptor is looked up by the
                    // original; two names that format to the same key make Dictionary.Add throw.
                    locRequests.Add(locFormatter.Format(s), bundleManager.GetDescriptorForBundle(s));
                }
            }


            GC.Collect();
            Application.backgroundLoadingPriority = ThreadPriority.High;

            var loadLoc = new LoadLocalizationFromBundles(locRequests);
            var loadAssets = new PreloadAssetBundles(assetBundles, bundleManager, assetManager);

            loadLocExec = loadLoc.WithInterrupt();
            loadAssetsExec = loadAssets.WithInterrupt();

            var runBoth = new ExecuteParallel(loadLocExec, loadAssetsExec);
            // Started without yielding on it; the loop below polls runBoth each frame so it can
            // check for failures and update progress.
            runBoth.Execute();

            while (!runBoth.Completed)
            {
                if ( (loadLoc.Completed && !loadLoc.Success) || (loadAssets.Completed && !loadAssets.Success) )
                {
                    //Error
                    loadAssetsExec.Interrupt();
                    loadLocExec.Interrupt();
                    break;
                }

                percent = sumProgress(loadLoc, loadAssets);
                yield return null;
            }

            // Also reached after the failure break, so the priority is restored either way.
            Application.backgroundLoadingPriority = ThreadPriority.Normal;

            // When both fail, the asset error takes precedence.
            if (!loadAssets.Success)
            {
                Success = false;
                Error = loadAssets.Error;
            }
            else if (!loadLoc.Success)
            {
                Success = false;
                Error = loadLoc.Error;
            }
            else
            {
                percent = 1;
                Success = true;
            }
        }

        private float sumProgress(params IHasWeightedProgress[] commands)
        {
            var totalItems = 0;
            float totalProgress = 0;
            foreach (IHasWeightedProgress cmd in commands)
            {
                totalItems += cmd.Count;
                totalProgress += cmd.Count * cmd.GetPercent().Clamp01();
            }
            // Example: counts 2 and 6 at progress 0.5 and 1.0 give (1 + 6) / 8 = 0.875.
            return (totalProgress / totalItems).Clamp01();
        }

        void IReceivesInterrupt.Interrupted()
        {
            // Interrupts the child commands only while this command is running.
            if (Started && !Completed)
            {
                loadLocExec.Interrupt();
                loadAssetsExec.Interrupt();
            }
        }
    }
}
