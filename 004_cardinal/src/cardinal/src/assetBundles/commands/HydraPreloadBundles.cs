using System.Collections;
using solnerex.core.bundlemanager.commands;
using solnerex.core.bundles;

namespace cardinal.src.assetBundles.commands
{
	/// <summary>
	/// Preload order: bundle config, manifest version, the manifest if still unloaded, home and
	/// coin shop bundles, then match selection. The first failed bundle stops everything.
	/// </summary>
	public class HydraPreloadBundles : solnerex.core.commands.Command, solnerex.core.data.IHasProgress, solnerex.core.commands.IReceivesInterrupt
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

		States state;
		public States State
		{
			get { return state; }
			private set { state = value; }
		}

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
			AssetBundleManager bundleManager = new AssetBundleManager();
			AssetManager am = new AssetManager( bundleManager );
			BundleConfig bundleConfigCommand = new BundleConfig();
			// subtask always holds the running command, so Interrupted can forward to it.
			subtask = bundleConfigCommand;
			yield return subtask;

			LoadManifestVersion loadManifestVersionCommand = new LoadManifestVersion();
			subtask = loadManifestVersionCommand;
			yield return subtask;

			// The full manifest is fetched only if the version step did not already load it.
			if (!bundleManager.ManifestLoaded)
            {
                LoadManifest loadManifestcommand = new LoadManifest();
                subtask = loadManifestcommand;
                yield return subtask;
            }

			state = States.LoadedManifest;
			logState();

			System.Collections.Generic.List<string> loginBundles = new System.Collections.Generic.List<string>();
			loginBundles.Add( cardinal.src.assets.AssetTypeString.HomeScreenBundle );
			loginBundles.Add( cardinal.src.assets.AssetTypeString.CoinShopBundle );

			foreach( string bundle in loginBundles )
			{
				// Each listed bundle comes with its dependencies, and each is preloaded by
				// descriptor name.
				AssetBundleDescriptorV3[] descList = bundleManager.getDescriptorAndDependecies( bundle );
				for ( int i = 0; i < descList.Length; i++ )
				{
					AssetBundleDescriptorV3 desc = descList[i];
					subtask = new PreloadLocAndAssets( am, desc.name );
					yield return subtask;
					if ( !(subtask as PreloadLocAndAssets).Success )
					{
						DisplayError( bundleManager, (subtask as PreloadLocAndAssets).Error );
						// On failure the state is Complete with Success false, and the remaining
						// bundles are skipped.
						yield break;
					}
				}
			}

			state = States.LoadedLoginBundles;
			logState();

			System.Collections.Generic.List<string> playBundles = new System.Collections.Generic.List<string>();
			playBundles.Add( cardinal.src.assets.AssetTypeString.MatchSelectionBundle );

			foreach( string bundle in playBundles )
			{
				AssetBundleDescriptorV3[] descList = bundleManager.getDescriptorAndDependecies( bundle );
				for ( int i = 0; i < descList.Length; i++ )
				{
					AssetBundleDescriptorV3 desc = descList[i];
					PreloadLocAndAssets preloadAssetCommand = new PreloadLocAndAssets( am, desc.name );
					subtask = preloadAssetCommand;
					yield return subtask;

					if ( !(subtask as PreloadLocAndAssets).Success )
					{
						DisplayError( bundleManager, (subtask as PreloadLocAndAssets).Error );
						yield break;
					}
				}
			}

			state = States.LoadedPreloadBundles;
			logState();

			state = States.Complete;
			Success = true;

			// The manager is destroyed on both the success and the error path.
			UnityEngine.Object.Destroy( bundleManager );
			bundleManager = null;

			logState();
		}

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

		void solnerex.core.commands.IReceivesInterrupt.Interrupted()
		{
			// An interrupt that arrives before any subtask has started leaves State and Success
			// unchanged.
			if( subtask != null )
			{
				subtask.Interrupt();
				State = States.Complete;
				Success = false;
			}
		}
	}
}
