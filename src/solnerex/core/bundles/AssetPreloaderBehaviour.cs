/*
 * Drives startup loading as a coroutine that runs once the component starts. It runs the subclass
 * steps in a fixed order: initialize, then fetching the manifest version and the manifest, then
 * initPreload, then preloading localisation and assets, then finish. Each built-in stage is a
 * command that reports Success and Error. The first failure routes through DisplayError and ends
 * the sequence. The two preload lists and the formatter are shared with subclasses and handed to
 * the preload command.
 */
namespace solnerex.core.bundles
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using solnerex.core.bundlemanager.commands;

	public abstract class AssetPreloaderBehaviour : MonoBehaviour
	{
		protected AssetBundleManager bundleManager;
		protected AssetManager assetManager { get; private set; }
		protected readonly List<string> preloadedAssetBundles = new List<string>();
		protected readonly List<string> preloadedLocBundles = new List<string>();
		internal AssetBundleManifestV3 manifest;
		protected List<string> preloadedBundles;
		protected int manifestVersion;
		protected bool newManifest { get; private set; }
		protected ILocAssetFormatter formatter;
		public float amountLoaded = 0f;

		protected abstract IEnumerator initialize();
		protected abstract IEnumerator initPreload();
		protected abstract IEnumerator finish();
		protected abstract void displayError(string error);

		private IEnumerator Start()
		{
			assetManager = Finder.FindOrThrow<AssetManager>();

			// initialize must assign bundleManager, because the config built next reads its URLs
			// and platform folder right away.
			yield return StartCoroutine(initialize());

			var bundleConfig = new BundleConfig
			{
				AssetURL = bundleManager.AssetURL, 
				VersionURL = bundleManager.VersionURL,
				PlatformFolder = bundleManager.PlatformFolder,
				AntiCacheMechanism = assetManager.antiCacheMechanism
			};

			var loadManifestVersion = new LoadManifestVersion(bundleConfig);
			// Each command is enumerated step by step here, with its yields passed on, so this
			// coroutine pauses exactly when the command does.
			foreach (var step in loadManifestVersion)
			{
				yield return step;
			}
			if (!loadManifestVersion.Success)
			{
				DisplayError(loadManifestVersion.Error);
				yield break;
			}

			var loadManifest = new LoadManifest(bundleConfig, loadManifestVersion.ManifestInfo, bundleManager);
			foreach (var step in loadManifest)
			{
				yield return step;
			}
			if (!loadManifest.Success)
			{
				DisplayError(loadManifest.Error);
				yield break;
			}

			newManifest = loadManifest.IsNewManifest;
			manifest = loadManifest.Manifest;

			// The bundle manager's preload list is copied, so later changes to preloadedBundles do
			// not alter the manager's own list.
			preloadedBundles = new List<string>(bundleManager.PreloadBundles);
			// initPreload runs after the manifest is set and before the preload command is built.
			// Subclasses can fill preloadedAssetBundles and preloadedLocBundles here.
			yield return StartCoroutine(initPreload());
                
			Debug.Log("Starting PreloadLocAndAssets");
			var preload = new PreloadLocAndAssets(bundleManager, assetManager, preloadedAssetBundles, preloadedLocBundles, formatter);
			foreach (var step in preload)
			{
				float loaded = preload.GetPercent();
				// amountLoaded never decreases: if the command reports 0.4 and then 0.3, it stays
				// at 0.4.
				amountLoaded = loaded > amountLoaded ? loaded : amountLoaded;
				yield return step;
			}
			Debug.Log("Finished PreloadLocAndAssets");

			if (!preload.Success)
			{
				DisplayError(preload.Error);
				yield break;
			}

			// After a successful preload, progress is forced to 1 and one frame passes before
			// finishing.
			amountLoaded = 1f;
			yield return null;
			yield return StartCoroutine(Finish());
		}

		protected virtual bool isNonRecoverableError(string error)
		{
			return !string.IsNullOrEmpty(error);
		}

		private IEnumerator Finish()
		{
			// The force-load bundle list is requested before the subclass finish step runs.
			bundleManager.LoadForceLoadBundleList();
			yield return StartCoroutine(finish());
		}

		public void DisplayError(string error)
		{
			// The bundle manager component is destroyed before the subclass shows the error.
			Object.Destroy(bundleManager);
			displayError(error);
		}
	}
}
