/*
 * Requests each named bundle from the AssetManager at high priority, then polls once per frame
 * until all requests complete or a checked one fails. GetPercent reports the mean progress of the
 * requests, and Count exposes the bundle total for callers that weight progress. If the command is
 * interrupted, requests that report SafeToDispose are disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using solnerex.core.bundles;
using solnerex.core.commands;
using solnerex.core.data;

namespace solnerex.core.bundlemanager.commands
{
    public class PreloadAssetBundles : Command, IHasProgress, IReceivesInterrupt, IHasWeightedProgress
    {
        private float percent = 0;
        private readonly ReadOnlyCollection<string> bundles;
        private readonly AssetManager assets;
        private List<BundleRequest> assetRequests;

        public PreloadAssetBundles(IList<string> preloadedBundles, AssetBundleManager bundleManager, AssetManager assets)
        {
            // Copies the caller's list so later changes to it do not affect this command.
            bundles = new List<string>(preloadedBundles).AsReadOnly();
            this.assets = assets;
        }

        public bool Success { get; private set; }
        public float GetPercent()
        {
            return percent;
        }
        public int Count { get { return bundles.Count; } }
        public string Error { get; private set; }

        protected override IEnumerator execute()
        {
            // An empty list skips all requests and finishes at once with success and percent 1.
            if (bundles.Count > 0)
            {
                percent = 0;

                assetRequests = new List<BundleRequest>(bundles.Count);

                foreach (string s in bundles)
                {
                    var fetchBundle = assets.Get(s, RequestPriority.High);
                    assetRequests.Add(fetchBundle);
                }

                bool done = false;

                while (!done)
                {
                    percent = sumProgress(assetRequests);
                    yield return null;

                    // The scan stops at the first incomplete request, so the loop ends only when
                    // every request is complete. A failure is seen only if it comes before any
                    // pending request in list order: with A done, B failed and C pending the
                    // command fails, but with A pending and B failed it keeps waiting.
                    foreach (var r in assetRequests)
                    {
                        if (r.Completed)
                        {
                            done = true;

                            if (r.State == AssetRequestStates.Failed)
                            {
                                Error = r.Error;
                                Success = false;
                                yield break;
                            }
                        }
                        else
                        {
                            done = false;
                            break;
                        }
                    }
                }
            }

            percent = 1;
            Success = true;
        }

        private static float sumProgress(ICollection<BundleRequest> requests)
        {
            float total = 0;
            foreach (IHasProgress r in requests)
            {
                total += r.GetPercent().Clamp01();
            }
            // Count is above zero here because execute only calls this for a non-empty list.
            return (total / requests.Count).Clamp01();
        }

        void IReceivesInterrupt.Interrupted()
        {
            if (assetRequests != null)
            {
                foreach (var bundleRequest in assetRequests)
                {
                    if (bundleRequest.SafeToDispose)
                        bundleRequest.Dispose();
                }
            }
        }
    }
}
