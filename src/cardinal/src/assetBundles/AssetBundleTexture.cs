/*
 * Requests the texture at immediate priority and waits for it. When a shared image cache exists,
 * the texture is stored there and the cached copy is shown as a sprite on ImageRef; without a
 * cache, the loaded texture is shown directly.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.bundles;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.assetBundles
{
	/// <summary>
	/// Loads a texture from a bundle into the cache and shows it on ImageRef.
	/// </summary>
	public class AssetBundleTexture : AssetBundleItem<Texture2D>
	{
		[SerializeField]
		public Image ImageRef = null;

		protected override void onAwake()
		{
			// A reference set in the inspector wins; otherwise the Image on the same object is
			// used.
			if (ImageRef == null)
			{
				ImageRef = GetComponent<Image>();
			}
		}

		protected override void onDestroy()
		{
		}

		protected override void setTexture(Texture tex)
		{
			Texture2D texture = tex as Texture2D;
			if (ImageRef == null || texture == null)
			{
				return;
			}
			// The sprite covers the whole texture, with its pivot at the centre.
			ImageRef.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}

		protected override IEnumerator loadAssetRoutine()
		{
			assetRequest = AssetManager.Find().Get<Texture2D>(assetName, RequestPriority.Immediate);
			while (!assetRequest.Completed)
			{
				yield return null;
			}

			requestLoaded = true;
			if (assetRequest.State == AssetRequestStates.Loaded)
			{
				AssetBundleImageCache cache;
				if (AssetBundleImageCache.TryFind(out cache))
				{
					// Only the first loader of a name adds it, so the cache keeps one texture per
					// name.
					if (!cache.Contains(assetName))
					{
						cache.AddTexture(assetName, assetRequest.Asset);
					}
					setTexture(cache.GetTexture(assetName, this, AssetBundleImageCache.Requester.RequesterType.None));
				}
				else
				{
					setTexture(assetRequest.Asset);
				}
			}
			else if (assetRequest.State == AssetRequestStates.Failed)
			{
				Debug.LogWarning("Asset Request failed for: " + assetName);
			}
		}
	}
}
