/*
 * Loads a Material by asset name through the shared AssetRequester and applies it to this object's
 * Renderer. The coroutine first waits for the requester to initialize, then waits for the request.
 * On success it takes the material from AssetBundleCache when one is found, adding it first if
 * absent. Renderer lookup happens in onAwake, so loading before Awake applies nothing.
 */
using UnityEngine;
using System.Collections;
using solnerex.u5bundles.bundles;
using System;
using System.Collections.Generic;

namespace cardinal.src.assetBundles
{
	class AssetBundleMaterial:AssetBundleItem<Material>
	{
		[SerializeField]
		private string DefaultAssetRequest = string.Empty;
		/// <summary>
		/// Invoked only by the CachedMaterial setter; setItem writes the backing field directly, so
		/// loading a material does not raise it.
		/// </summary>
		public Action HandleCachedMaterialUpdate;

		private Renderer rend;
		private Material cachedMaterial;

		public Material CachedMaterial
		{
			get { return cachedMaterial; }
			set
			{
				cachedMaterial = value;
				if (HandleCachedMaterialUpdate != null)
				{
					HandleCachedMaterialUpdate();
				}
			}
		}

		protected override void setItem(Material item)
		{
			// Without a Renderer the loaded material is dropped and cachedMaterial stays
			// unchanged.
			if (rend == null)
			{
				return;
			}

			cachedMaterial = item;

			rend.material = cachedMaterial;

			Material[] mats = rend.sharedMaterials;
			for (int index = 0; index < mats.Length; ++index)
			{
				// Each shared material's shader is swapped for the one Shader.Find returns under
				// the same name.
				mats[index].shader = Shader.Find(mats[index].shader.name);
			}
		}

		protected override void onAwake()
		{
			rend = GetComponent<Renderer>();	
		}

		protected override void onDestroy()
		{
			if (rend != null)
			{
				Destroy(rend);
			}
		}

		protected override IEnumerator loadAssetRoutine()
		{ 
			var requester = AssetRequester.Find ();
			while (requester.Initialized == false) {
				yield return null;
			}

			// DefaultAssetRequest is passed as the fallback name; a null request ends the
			// coroutine with nothing applied.
			assetRequest = requester.Get<Material> (AssetName, RequestPriority.Immediate,DefaultAssetRequest);
			if (assetRequest == null)
			{
				yield break;
			}
        
			while (assetRequest.Completed == false)
			{
				yield return null;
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
				else
				{
					setItem(assetRequest.Asset);
				}
			}
			else if (assetRequest.State == AssetRequestStates.Failed)
			{
				UnityEngine.Debug.Log("DIDNT WORK :(");
			}
			
		}
	}
}
