using System.Collections.Generic;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.assetBundles
{
	/// <summary>
	/// Keeps loaded bundle assets by name, so they are loaded once.
	/// </summary>
	public class AssetBundleCache : MonoBehaviour
	{
		private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static bool TryFind(out AssetBundleCache cache)
		{
			return Finder.TryFind(out cache);
		}

		public bool Contains(string assetName)
		{
			return assets.ContainsKey(assetName);
		}

		public void AddObject(string assetName, Object asset)
		{
			assets[assetName] = asset;
		}
	}
}
