/*
 * Loads a Sprite by asset name and hands it to a spriteUpdated listener or, failing that, to an
 * Image. The load waits for the request, then routes a successful asset through AssetBundleCache,
 * adding it when missing. If no cache is found, nothing is set.
 */
using System.Collections;
using solnerex.u5bundles.bundles;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.assetBundles
{
	public class AssetBundleSprite : AssetBundleItem<Sprite>
	{
		public delegate void TextureUpdated(AssetBundleSprite bundleSprite, Sprite newSprite);
        
		public TextureUpdated spriteUpdated = null;

		[SerializeField]
		public Image ImageRef = null;

		protected override void onAwake()
		{
			if (ImageRef == null)
			{
				ImageRef = GetComponent<Image>();
			}    
		}

		protected override void onDestroy()
		{
	
		}

		protected override void setItem(Sprite sprite)
		{
			// A listener takes precedence: when spriteUpdated is set, ImageRef is not touched.
			if (spriteUpdated != null)
			{
				spriteUpdated(this, sprite);

			}
			else if (ImageRef != null)
			{
		        ImageRef.sprite = sprite;

            }			
		}


		protected override IEnumerator loadAssetRoutine()
		{
			var loadTime = Time.time;
		    
			var requester = AssetRequester.Find();
			assetRequest = requester.Get<Sprite>(AssetName, RequestPriority.Immediate);
			if (assetRequest == null)
			{
				yield break;
			}

			while (assetRequest.Completed == false)
			{
				yield return null;
			}

              // A missing ImageRef stops the load here, even when spriteUpdated is set and could
              // have used the sprite.
              if (ImageRef == null)
              {
                  yield break;
              }

		    if (assetRequest.State == AssetRequestStates.Success)
			{
				var bundleCache = (AssetBundleCache) null;
				if (AssetBundleCache.TryFind(out bundleCache))
				{
					if (!bundleCache.Contains(assetRequest.AssetName))
					{
						bundleCache.AddObject(assetRequest.AssetName, assetRequest.Asset);
					}
					setItem(bundleCache.GetAsset(assetRequest.AssetName, this, AssetBundleCache.Requester.RequesterType.Other));
				}
			}
			else if( assetRequest.State == AssetRequestStates.Failed)
			{
				UnityEngine.Debug.LogWarning("Asset Request failed for: " + AssetName);
			}

		    loadTime = Time.time - loadTime;
		}
	}
}
