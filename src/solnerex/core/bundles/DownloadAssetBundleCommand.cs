/*
 * Downloads one asset bundle through WWW as an interruptable command. It waits for Unity's cache
 * to be ready, then polls the request each frame. When done, it stores the bundle on success, or
 * null plus the error text on failure. Interrupt clears the request's current WWW and sets the
 * flag that Interrupted reports.
 */
namespace solnerex.core.bundles
{
	using System.Collections;
	using UnityEngine;
	using solnerex.core.commands;

	internal sealed class DownloadAssetBundleCommand : Command, IInterruptable
	{
		private bool isInterupt = false;
		private bool useVerboseLogging;
		private AssetBundleRequest request;

		public DownloadAssetBundleCommand(bool useVerboseLogging, AssetBundleRequest request)
		{
			this.request = request;
			this.useVerboseLogging = useVerboseLogging;
		}

		protected override IEnumerator execute()
		{
			if(this.useVerboseLogging)
			{
				Debug.Log("Requesting bundle at: " + request.url);

				if(!request.IsVersionCached)
				{
					Debug.LogFormat("Asset bundle {0} of version {1} was not in the cache. Downloading...", request.url, request.Version);
				}
			}

			IEnumerator getWWW = GetWWW(request);
			// The inner coroutine is advanced by hand, and each of its yields is passed on to
			// whoever runs this command.
			while(getWWW.MoveNext())
			{
				yield return getWWW.Current;
			}
		}

		private IEnumerator GetWWW(AssetBundleRequest request)
		{
			// The download does not start until Caching.ready is true.
			while(!Caching.ready)
			{
				yield return null;
			}

			// The using block disposes the WWW once the result has been read.
			using(WWW wwwRequest = request.GetWWW())
			{
				while(!wwwRequest.isDone)
				{
					yield return null;
				}

				if(string.IsNullOrEmpty(wwwRequest.error))
				{
					request.AssetBundle = wwwRequest.assetBundle;

					if(useVerboseLogging)
					{
						Debug.LogFormat("Asset successfully loaded: {0}", request.url);
					}
				}
				else
				{
					// On failure, any earlier bundle is cleared so callers see null together with
					// the error.
					request.AssetBundle = null;

					if(this.useVerboseLogging)
					{
						Debug.LogErrorFormat("Hit error while loading {0}: {1}", wwwRequest.url, wwwRequest.error);
					}
					request.Error = wwwRequest.error;
				}
				// currentWWW is cleared on both success and failure.
				request.currentWWW = null;
			}
		}

		public void Interrupt()
		{
			Debug.LogWarning("Interupting a download for request : " + request.url);
			request.currentWWW = null;
			isInterupt = true;
		}

		public bool Interrupted
		{
			get
			{
				return isInterupt;
			}
		}
	}
}
