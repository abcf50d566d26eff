using System;
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;

namespace cardinal.src.assetBundles
{
	/// <summary>
	/// Loads one asset out of a base asset that holds several, such as one sprite of a sprite
	/// sheet. The path is the format applied to AssetName; a change of either name reloads and
	/// interrupts a load still running. An empty AssetName gives no asset.
	/// </summary>
	public class MultiSpriteBundleLoader<T> : VersionedModel where T : UnityEngine.Object
	{
		private readonly IReferenceTracker source;
		private readonly string assetPathFormat;
		private readonly Action stateChangedCallback;

		private IAssetReference<T> assetReference;
		private InterruptableCommand load;
		private string baseAssetName;
		private string assetName;

		public MultiSpriteBundleLoader(IReferenceTracker source, string assetPathFormat, Action stateChangedCallback)
		{
			this.source = source;
			this.assetPathFormat = string.IsNullOrEmpty(assetPathFormat) ? "{0}" : assetPathFormat;
			this.stateChangedCallback = stateChangedCallback;
		}

		public T Asset { get; private set; }

		public string BaseAssetName
		{
			get { return baseAssetName; }
			set
			{
				if (baseAssetName != value)
				{
					baseAssetName = value;
					reload();
				}
			}
		}

		public string AssetName
		{
			get { return assetName; }
			set
			{
				if (assetName != value)
				{
					assetName = value;
					reload();
				}
			}
		}

		private void reload()
		{
			Asset = null;
			if (assetReference == null)
			{
				assetReference = Finder.FindOrThrow<AssetCacheProvider>().GetReference<T>(source);
			}
			else if (load != null)
			{
				load.Interrupt();
				load = null;
			}

			if (string.IsNullOrEmpty(assetName))
			{
				signalChange();
			}
			else
			{
				load = loadAsset(string.Format(assetPathFormat, assetName), baseAssetName).WithInterrupt();
				load.Execute();
			}
		}

		private IEnumerator loadAsset(string path, string baseName)
		{
			yield return assetReference.Load(path, baseName);
			Asset = assetReference.Asset;
			signalChange();
		}

		private void signalChange()
		{
			markDirty();
			if (stateChangedCallback != null)
			{
				stateChangedCallback();
			}
		}
	}
}
