/*
 * Runs as a coroutine command. It builds one BundleConfig from the AssetBundleManager and
 * AssetManager, then runs each load step as an interruptible subtask and waits for it before
 * checking its Success. State moves forward after each stage, and Success is set true only after
 * the last preload. A failed step goes through DisplayError, which ends the run as Complete but
 * unsuccessful.
 */
using System.Collections;
using solnerex.core.bundlemanager.commands;
using solnerex.core.bundles;
using solnerex.core.commands;

namespace cardinal.src.assetBundles.commands
{
	/// <summary>
	/// Preload order: bundle config, manifest version, the manifest if still unloaded, then the
	/// manifest's preload bundles. The first failure stops everything.
	/// </summary>
	public class HydraPreloadBundles : solnerex.core.commands.Command, solnerex.core.data.IHasProgress, solnerex.core.commands.IReceivesInterrupt
	{
		/// <summary>
		/// Stages in the order they are reached. Complete is also set on failure and on interrupt,
		/// so only Success tells the outcomes apart.
		/// </summary>
		public enum States
		{
		    Uninitialized,
		    LoadedManifestVersion,
			LoadedManifest,
			LoadedLoginBundles,
			LoadedPreloadBundles,
			Complete
		}

		States state;
		public States State
		{
			get { return state; }
			private set { state = value; }
		}

		/// <summary>
		/// The step now being awaited, which an interrupt is forwarded to. It stays null until the
		/// first step starts.
		/// </summary>
		private solnerex.core.commands.InterruptableCommand subtask = null;

		float percent = 0f;

		bool success;
		public bool Success
		{
			get { return success; }
			private set { success = value; }
		}

		protected override IEnumerator execute()
		{
			AssetBundleManager bundleManager = solnerex.core.Finder.FindOrThrow<AssetBundleManager>();
			AssetManager am = AssetManager.Find();
			// One config is shared by the version and manifest loads. It combines the bundle
			// manager's URLs and platform folder with the asset manager's anti-cache setting.
			BundleConfig bundleConfig = new BundleConfig
			{
				AssetURL = bundleManager.AssetURL,
				VersionURL = bundleManager.VersionURL,
				PlatformFolder = bundleManager.PlatformFolder,
				AntiCacheMechanism = am.antiCacheMechanism
			};

			LoadManifestVersion loadManifestVersionCommand = new LoadManifestVersion( bundleConfig );
			subtask = loadManifestVersionCommand.WithInterrupt();
			// Yielding the wrapped subtask suspends this coroutine until that step completes.
			yield return subtask;
			if ( !loadManifestVersionCommand.Success )
			{
				DisplayError( bundleManager, loadManifestVersionCommand.Error );
				yield break;
			}

			state = States.LoadedManifestVersion;
			logState();

			// The full manifest is fetched only if the bundle manager does not hold one already.
			if (!bundleManager.Initialized)
            {
                // Takes the manifest info produced by the version step, so it must run after that
                // step.
                LoadManifest loadManifestcommand = new LoadManifest( bundleConfig, loadManifestVersionCommand.ManifestInfo, bundleManager );
                subtask = loadManifestcommand.WithInterrupt();
                yield return subtask;
				if ( !loadManifestcommand.Success )
				{
					DisplayError( bundleManager, loadManifestcommand.Error );
					yield break;
				}
            }

			state = States.LoadedManifest;
			logState();

			// The manifest names the bundles to preload; each is preloaded by name.
			foreach( string bundle in new System.Collections.Generic.List<string>( bundleManager.PreloadBundles ) )
			{
				// Each bundle gets its own command with a one-element bundle array and an empty
				// second array, so the loop stops at the first bundle that fails.
				PreloadLocAndAssets preloadAssetCommand = new PreloadLocAndAssets( bundleManager, am, new[] { bundle }, new string[0] );
				subtask = preloadAssetCommand.WithInterrupt();
				yield return subtask;
				if ( !preloadAssetCommand.Success )
				{
					DisplayError( bundleManager, preloadAssetCommand.Error );
					yield break;
				}
			}

			state = States.LoadedPreloadBundles;
			logState();

			state = States.Complete;
			Success = true;

			logState();
		}

		/// <summary>
		/// Ends the run as a failure: destroys the AssetBundleManager component, logs the error,
		/// and sets State to Complete with Success false. Callers yield break right after it.
		/// </summary>
		private void DisplayError( AssetBundleManager bundleManager, string error )
		{
			UnityEngine.Object.Destroy( bundleManager );
			UnityEngine.Debug.LogError( "[CH] Error preloading bundle: " + error );
			State = States.Complete;
			Success = false;
		}

		public float GetPercent()
		{
			return percent;
		}

		private void logState()
		{
		}

		/// <summary>
		/// Has an effect only once a subtask has started. Before that, State and Success are left
		/// as they are.
		/// </summary>
		void solnerex.core.commands.IReceivesInterrupt.Interrupted()
		{
			if( subtask != null )
			{
				subtask.Interrupt();
				State = States.Complete;
				Success = false;
			}
		}
	}
}
