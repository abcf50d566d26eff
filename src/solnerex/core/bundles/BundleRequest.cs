/*
 * Makes sure a whole bundle named in the manifest is loaded through AssetBundleManager, as a
 * coroutine command. execute marks Loading, waits for the manager and rejects unlisted names. It
 * loads at the given priority and, if the bundle is missing or has an error, disposes and
 * re-requests it at High priority up to five more times. A failure that remains flags the manager,
 * stores an error code and sets Failed. Either way the command then disposes its own request, so
 * afterwards Error, URL and progress only reflect the stored code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.bundlemanager;
using solnerex.core.commands;
using solnerex.core.data;
using UnityEngine;

namespace solnerex.core.bundles {

    public sealed class BundleRequest : Command, IDisposable, IHasProgress {
        readonly AssetBundleManager bundleManager;
        RequestPriority priority;
        string bundleName;
        /// <summary>
        /// Stays empty until a final download failure sets it. Error returns it in preference to
        /// the request's own message.
        /// </summary>
        string errorCode = string.Empty;

        public BundleRequest(string bundleName, RequestPriority priority, AssetBundleManager bundleManager) {
            State = AssetRequestStates.Initialized;
            this.bundleName = bundleName;
            this.priority = priority;
            this.bundleManager = bundleManager;
        }
        public AssetRequestStates State { get; private set; }

        private AssetBundleRequest request { get; set; }
        public string Error { 
            get {
                if(errorCode.Length > 0) {
                    return errorCode;
                } else if(request != null) {
                    return request.Error;
                } else return string.Empty;
            }
        }

        protected override IEnumerator execute() {

            State = AssetRequestStates.Loading;
            while (!bundleManager.Initialized) {
                yield return null;
            }
            
            // An unlisted bundle fails at once without creating a request. HandleError is skipped
            // for an empty name, but the state still becomes Failed.
            if(!bundleManager.DoesBundleExitsInManifest(bundleName)) {
                if (bundleManager.UseVerboseLogging) {
                    Debug.LogWarning("BundleName does not exist in manifest: " + bundleName);
                }
                if (!string.IsNullOrEmpty(bundleName)) {
                    bundleManager.HandleError(bundleName, "Bundle: bundleName does not exist in manifest");
                }
                State = AssetRequestStates.Failed;
                yield break;
            }

            request = bundleManager.requestManifestBundle(bundleName);
            if(request == null) {
                if (bundleManager.UseVerboseLogging) {
                    Debug.LogWarning("Bundle Request is null: " + bundleName);
                }
                if(!string.IsNullOrEmpty(bundleName)) {
                    bundleManager.HandleError(bundleName, "Bundle: Request is null");
                }
                State = AssetRequestStates.Failed;
            } else {
                bundleManager.Load(request, priority);
                // Polls every frame until the manager marks the request loaded.
                while (!request.Loaded) {
                    yield return null;
                }

                // attempt to reload it
                if (!request.Loaded || request.AssetBundle == null || !string.IsNullOrEmpty(request.Error)) {
                    // Trace: count runs 0 to 4, so up to five reattempts, each one frame after the
                    // last. Each one disposes the old request and loads a fresh one at High
                    // priority. The first that yields a bundle clears its error, reports count (0
                    // for the first reattempt) and leaves the loop.
                    int count = 0;
                    int numberOfRepeatAttempts = 4;
                    request.Error = null;
                    while (numberOfRepeatAttempts >= count) {
                        yield return null;
                        if (bundleManager.UseVerboseLogging) {
                            Debug.Log("Reattempting asset request.");
                        }
                        request.Dispose();
                        request = bundleManager.requestManifestBundle(bundleName);

                        if (bundleManager.UseVerboseLogging) {
                            Debug.Log(string.Format("Req status: loaded = {0}, loading = {1}", request.Loaded, request.Loading));
                        }
                        bundleManager.Load(request, RequestPriority.High);
                        
                        while (!request.Loaded) {
                            yield return null;
                        }

                        if (request != null && request.AssetBundle != null) {
                            Debug.Log("Able to recover");
                            request.Error = null;
                            bundleManager.HandleReattempt(bundleName, count, "Sucessful");
                            break;
                        }

                        count++;
                    }
                }

                // check for error, and throw up the error and try to recover at this point
                if (request == null || !string.IsNullOrEmpty(request.Error)) {
                    bundleManager.EncounteredError = true;
                    bundleManager.HandleReattempt(bundleName, 4, "Max-Failed");

                    if (request == null) {
                        Debug.LogError("Request is null for: " + bundleName);
                        if (!string.IsNullOrEmpty(bundleName)) {
                            bundleManager.HandleError(bundleName, "Bundle: Request is null");
                        }
                        State = AssetRequestStates.Failed;
                    } else {
                        if (!string.IsNullOrEmpty(request.Error) && !string.IsNullOrEmpty(bundleName)) {
                            // Takes the code from the download's WWW object when one exists,
                            // otherwise a fixed code.
                            if (request.currentWWW != null) {
                                errorCode = solnerex.core.bundlemanager.AssetBundleErrorCodes.Get_BUNDLE_DOWNLOAD_ERROR(request.currentWWW).ToString();
                            } else {
                                errorCode = 3700035.ToString();
                            }
                            bundleManager.HandleError(bundleName, request.Error);
                        }
                        State = AssetRequestStates.Failed;
                    }
                }
                
            }
            // Runs on success and failure alike, releasing the request once it is loaded.
            Dispose();
        }

        /// <summary>
        /// True when there is no request or it has finished loading. Dispose refuses to release a
        /// request that is still loading.
        /// </summary>
        public bool SafeToDispose {
            get {
                bool b = true;
                return request == null || request.Loaded == b;
            }
        }

        /// <summary>
        /// Only a present request is disposed, nulled and its coroutine stopped. A second call
        /// finds it null and does nothing beyond the check.
        /// </summary>
        public void Dispose() {
            if(!SafeToDispose) {
                Debug.LogError("BundleRequest is not safe to dispose!");
                return;
            }
            if(request != null) {
                if(bundleManager.UseVerboseLogging) {
                    Debug.Log("[BundleRequest] Disposing : " + request.ToString());
                }
                request.Dispose();
                request = null;
                // Asks AssetManager to stop a coroutine keyed by this command's enumerator.
                AssetManager.Find().StopCoroutine(this);
            }
        }

        public string URL {
            get {
                if(request != null) {
                    return request.url;
                }
                return "Cannot get URL from asset request because it is null";
            }
        }

        /// <summary>
        /// Reports 1 once there is no request or an error exists, so failed or finished requests
        /// read as complete.
        /// </summary>
        float IHasProgress.GetPercent() {
            if(request != null && string.IsNullOrEmpty(Error)) {
                return request.GetProgress();
            }
            return 1.0f;
        }

        public float GetProgress {
            get {
                if(request != null && string.IsNullOrEmpty(Error)) {
                    return request.GetProgress();
                }
                return 1.0f;
            }
        }
    }
}
