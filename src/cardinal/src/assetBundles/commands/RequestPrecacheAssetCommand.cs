/*
 * Preloads several assets of type T into AssetBundleCache, running one load per name in parallel.
 * Execution stops with a warning if no cache is found.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.u5bundles.bundles;
using System.Collections;
using System.Linq;
using UnityEngine;


namespace cardinal.src.assetBundles.commands
{
	public class RequestPrecacheAssetCommand<T> : Command
		where T: UnityEngine.Object
	{
		private readonly string[] assets;
		private AssetBundleCache cache;
		private AssetRequester requester;

		public RequestPrecacheAssetCommand(params string[] assets)
		{
			this.assets = assets;
		}

		protected override IEnumerator execute()
		{
			requester = AssetRequester.Find();
			if (!AssetBundleCache.TryFind(out cache))
			{
				Debug.LogWarning("AssetBundleCache not found. Could not cache asset");
				yield break;
			}

			// Select is lazy, so each cacheAsset coroutine is only created when ExecuteParallel
			// enumerates the tasks.
			var tasks = assets
				.Select(x => cacheAsset(x).AsCommand());

			yield return new ExecuteParallel(tasks);
		}

		private IEnumerator cacheAsset(string asset)
		{
			// Names already in the cache are skipped without a request.
			if(cache.Contains(asset))
			{
				yield break;
			}

			var request = requester.Get<T>(asset, RequestPriority.Normal);
			if(request == null)
			{
				yield break;
			}

			while(request.Completed == false)
			{
				yield return null;
			}

			// Only the Loaded state stores the asset; any other final state logs a warning.
			if (request.State == AssetRequestStates.Loaded)
			{
				cache.AddObject(request.AssetName, request.Asset);
			}
			else
			{
				Debug.LogWarningFormat("Asset could not be loaded: {0}", request.AssetName);
			}
		}
	}
}
