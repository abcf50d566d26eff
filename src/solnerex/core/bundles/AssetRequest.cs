/*
 * Loads one asset of type T out of an asset bundle through AssetBundleManager as a coroutine
 * command. execute waits for the manager to initialize and checks the manifest. If the name is
 * empty or not listed, it falls back to the default asset. It then runs loadAsset. loadAsset
 * requests the bundle, polls its progress, extracts the asset synchronously or asynchronously, and
 * calls itself again at High priority when nothing was assigned. State, Asset, Version, Error and
 * GetProgress are written along the way for callers to poll. Ref and DeRef pass the asset to
 * AssetRefCounter.
 */
using System;
using System.Collections;
using solnerex.core.commands;
using solnerex.core.data;
using UnityEngine;
using Object = UnityEngine.Object;

namespace solnerex.core.bundles {
    public sealed class AssetRequest<T> : Command, IHasProgress, IAssetRequest<T> where T : Object {
        /// <summary>
        /// Cap on retries after the first attempt in loadAsset, so at most five loads. The same
        /// number is reported with Max-Failed when all of them fail.
        /// </summary>
        const int numberOfRerequests = 4;

        public string AssetName { get; private set; }
        public int Version { get; private set; }
        public bool IsVersionCached { get; private set; }
        public string Error { get; private set; }

        /// <summary>
        /// Updated while the bundle request is polled and set to 1 only after an asset is assigned,
        /// so after a failure it stays at the last polled value.
        /// </summary>
        public float GetProgress { get; private set; }
        public T Asset { get; private set; }
        public AssetRequestStates State { get; private set; }

        readonly AssetBundleManager bundleManager;
        readonly string defaultAsset;
        readonly RequestPriority priority;
        readonly bool asyncGet;

        public AssetRequest(string assetName, RequestPriority priority, AssetBundleManager bundleManager, string defaultAsset, bool asyncGet = true) {
            State = AssetRequestStates.Initialized;
            AssetName = assetName;
            this.defaultAsset = defaultAsset;

            this.priority = priority;
            this.bundleManager = bundleManager;
            this.asyncGet = asyncGet;
        }

        /// <summary>
        /// Only a Loading request can be interrupted. loadAsset's poll loop then stops without
        /// assigning, extracting or retrying, and execute skips the failure report.
        /// </summary>
        public void Cancel() {
            if(State == AssetRequestStates.Loading) {
                State = AssetRequestStates.Interrupted;
            }
        }
        float IHasProgress.GetPercent() {
            return GetProgress;
        }
        /// <summary>
        /// Does nothing while no asset is assigned. Meant to balance an earlier Ref on the same
        /// asset.
        /// </summary>
        public void DeRef() {
            if (Asset != null) {
                AssetRefCounter.RemoveReference(Asset);
            }
        }
        public void Ref() {
            if (Asset != null) {
                AssetRefCounter.AddReference(Asset);
            }
        }

        protected override IEnumerator execute() {
            // Requests created before the manager is ready simply wait here frame by frame.
            while (!bundleManager.Initialized) {
                yield return null;
            }
            // Example: "hero" is not in the manifest and the default "placeholder" is. AssetName
            // becomes "placeholder" and loading goes on. If the default is empty or also unlisted,
            // the state goes straight to Failed and nothing is loaded.
            if (string.IsNullOrEmpty(AssetName) || !bundleManager.DoesAssetExistInManifest(AssetName)) {
                if (!string.IsNullOrEmpty(defaultAsset) && bundleManager.DoesAssetExistInManifest(defaultAsset)) {
                    if (bundleManager.UseVerboseLogging) {
                        Debug.LogWarning("Using Default asset for image: " + AssetName);
                    }
                    AssetName = defaultAsset;
                    State = AssetRequestStates.Loading;
                } else {
                    State = AssetRequestStates.Failed;
                }
            } else {
                State = AssetRequestStates.Loading;
            }
            if (State == AssetRequestStates.Loading) {
                {
                    // Pumping loadAsset by hand runs it inside this command's coroutine, so its
                    // frame yields and the async sub-request pass straight through.
                    IEnumerator loadAssetEnumerator = loadAsset(priority);
                    while (loadAssetEnumerator.MoveNext()) {
                        yield return loadAssetEnumerator.Current;
                    }
                }
                
                // An interrupted request is not treated as an error. Any other null Asset after
                // every retry flags the manager and reports Max-Failed.
                if (Asset == null && State != AssetRequestStates.Interrupted) {
                    bundleManager.EncounteredError = true;
                    bundleManager.HandleReattempt(AssetName, numberOfRerequests, "Max-Failed");
                    State = AssetRequestStates.Failed;
                }
            }
        }

        IEnumerator loadAsset(RequestPriority loadPriority, int retryCount = 0) {
            // The using block disposes the bundle request at the end of each attempt, including
            // the early exit on interruption, before a retry creates a new one.
            using(AssetBundleRequest request = bundleManager.requestAsset(AssetName)) {
                if (request != null) {
                    Version = request.Version;
                    IsVersionCached = request.IsVersionCached;

                    bundleManager.Load(request, loadPriority);
                    while (!request.Loaded && State != AssetRequestStates.Interrupted) {
                        GetProgress = request.GetProgress();
                        yield return null;
                    }

                    if (State == AssetRequestStates.Interrupted) {
                        yield break;
                    }

                    // Three outcomes: a bundle to extract from, a bundle error message to report,
                    // or a null bundle with no message.
                    if (request.AssetBundle != null) {
                        Object asset;
                        if (asyncGet) {
                            UnityEngine.AssetBundleRequest subRequest = request.GetAsync(AssetName);
                            if (!subRequest.isDone) {
                                yield return subRequest;
                            }
                            asset = subRequest.asset;
                        } else {
                            asset = request.Get(AssetName);
                        }
                        // A found object that is not a T fails AssignAsset and is unloaded rather
                        // than kept. A missing object records a fixed error code. Success sets
                        // progress to 1.
                        if (asset != null && !AssignAsset(asset)) {
                            Resources.UnloadAsset(asset);
                        } else if(asset == null) {
                            Error = 2000000.ToString();
                            Debug.LogWarning(string.Format("Could not find the asset {0} in bundle {1}.", AssetName, request.url));
                        } else {
                            GetProgress = 1f;
                        }
                    } else if(!string.IsNullOrEmpty(request.Error)) {
                        bundleManager.HandleError(AssetName,"Asset: " + request.Error);
                        Error = request.Error;
                    } else if(request.AssetBundle == null) {
                        bundleManager.HandleError(AssetName, "Asset: Bundle is null");
                    }
                } else if (bundleManager.UseVerboseLogging) {
                    Debug.LogError(string.Format("Request is null for {0}", AssetName));
                }
            }
            // Trace: attempts run with retryCount 0 through 4. When the attempt with retryCount 1
            // fails, AssetName is switched to defaultAsset, so attempts 2 to 4 load the default.
            // Only the innermost successful attempt reports the retry count.
            if(Asset == null && retryCount < numberOfRerequests) {
                if(retryCount == 1 && !string.IsNullOrEmpty(defaultAsset)) {
                    AssetName = defaultAsset;
                }
                if (bundleManager.UseVerboseLogging) {
                    Debug.Log(string.Format("Reattempting asset request for {0}, try {1}", AssetName, retryCount + 1));
                }
                IEnumerator retry = loadAsset(RequestPriority.High, ++retryCount);
                while(retry.MoveNext()) {
                    yield return retry.Current;
                }
            } else if(Asset != null && retryCount > 0) {
                bundleManager.HandleReattempt(AssetName, retryCount, "Successful");
            }
        }
    
        /// <summary>
        /// Uses an as-cast, so a wrong type leaves Asset null and sets Failed. A later retry can
        /// still replace that with Loaded.
        /// </summary>
        bool AssignAsset(Object asset) {
            Asset = asset as T;
            if (Asset != null) {
                State = AssetRequestStates.Loaded;
            } else {
                if (bundleManager.UseVerboseLogging) {
                    Debug.LogWarning(string.Format("Asset {0} is not of type {1}.", AssetName, typeof (T)));
                }
                State = AssetRequestStates.Failed;
            }
            return State == AssetRequestStates.Loaded;
        }

        /// <summary>
        /// Unloads the asset object itself and does not change its reference count.
        /// </summary>
        public void Unload() {
            if (Asset != null) {
                Resources.UnloadAsset(Asset);
            }
        }
    }
}
