using System;
using System.Collections;
using solnerex.core.commands;
using UnityEngine;
using Object = UnityEngine.Object;

namespace solnerex.core.bundles
{
    /// <summary>
    /// Base for UI components that show a texture from an asset bundle. A load is served from
    /// AssetBundleImageCache when the asset is already there, otherwise by the subclass's
    /// loadAssetRoutine run as an interruptable command.
    /// </summary>
    public abstract class AssetBundleItem<T> : Localizer where T : Object
    {
        public string assetName = null;
        public bool runOnStart = true;
        /// <summary>
        /// If the texture has finished loading, fade it in
        /// threshold is a fraction of a second
        /// </summary>
        public bool fadeInUponLoad = false;

        /// <summary>
        /// Seconds. A load that finishes within this time of LoadingStartTime can skip the fade.
        /// </summary>
        protected float fadeInTimeThreshold = 0.5f;
        public float LoadingStartTime = 0;
        public AssetRequest<T> assetRequest = null;

        protected InterruptableCommand currentLoadAsset;
        /// <summary>
        /// flag set to true when the request is done loading from the server or cache.
        /// </summary>
        protected bool requestLoaded = false;

        protected abstract void setTexture(Texture tex);

        protected AssetBundleItem()
		{
        }

        protected virtual void handleAssetReference() { }
        protected abstract void onAwake();
        protected abstract void onDestroy();
        protected abstract IEnumerator loadAssetRoutine();

        /// <summary>
        /// Subclass setup goes through onAwake so Unity's Awake stays in this base class.
        /// </summary>
        void Awake()
        {
            onAwake();
        }

        void Start()
        {
            if (runOnStart)
            {
                LoadAsset();
            }
        }

        public void LoadAsset(string assetName)
		{
            this.assetName = assetName;
            LoadAsset();
        }

        //turn off coroutine but keep request.
        void stopLoading()
        {

            // Interrupt is only sent to a command that is still running. The reference is dropped
            // either way, so a second call does nothing.
            if (currentLoadAsset != null)
            {
                if (!currentLoadAsset.Completed)
                {
                    currentLoadAsset.Interrupt();
                }
                currentLoadAsset = null;
            }
        }

        //turn off loading, null request and memory
        private void cleanupLoadAsset()
        {
            // The coroutine is stopped before its request is cancelled, so the routine never
            // resumes against a cancelled or null request.
            stopLoading();
            if (assetRequest != null)
            {
                assetRequest.Cancel();
                assetRequest = null;
            }

            handleAssetReference();
        }

        /// <summary>
        /// Unity calls OnEnable before Start, so with runOnStart both call LoadAsset. The cleanup
        /// at the top of LoadAsset makes the second call replace the first load.
        /// </summary>
        void OnEnable()
        {
            LoadAsset();
        }

        void OnDestroy()
        {
            cleanupLoadAsset();
            onDestroy();
        }

        public void LoadAsset(bool force = false)
        {
            // Any load already in progress is torn down first, so at most one load runs per
            // component.
            cleanupLoadAsset();

            AssetBundleImageCache bundle = null;
            if (AssetBundleImageCache.TryFind(out bundle) && bundle.Contains(assetName))
            {
                // A cache hit is applied in the same frame with no coroutine, and LoadingStartTime
                // is left unchanged.
                requestLoaded = true;
                setTexture(bundle.GetTexture(assetName, this, AssetBundleImageCache.Requester.RequesterType.None));
            }
            else
            {
                LoadingStartTime = Time.time;
                currentLoadAsset = new InterruptableCommand(loadAssetRoutine());
                currentLoadAsset.Execute();
            }
        }

        /// <summary>
        /// Forcefully refetches assets from the server by first removing them from the 
        /// image cache, then calls load asset.
        /// </summary>
        /// <param name="assetName"></param>
        public void ForceLoadAsset(string assetName)
        {
            AssetBundleImageCache bundle = null;
            if (AssetBundleImageCache.TryFind(out bundle) && bundle.Contains(assetName))
            {
                // The asset has to leave the cache here, or the Contains check in LoadAsset would
                // hit again and nothing would be fetched.
                bundle.RemoveAsset(assetName);
            }
            this.assetName = assetName;
            LoadAsset();
        }

        public override void localize()
        {
            LoadAsset();
        }

		public float GetProgress()
		{
            // With no request there is nothing pending, so this reports done. That covers cache
            // hits, cleared requests and loads that never started.
            if (assetRequest == null)
			{
                return 1f;
			}

            return assetRequest.GetProgress;
		}
    }
}
