/*
 * Serializable manifest data: a platform, bundle descriptors, preload and force-load bundle names,
 * and a version number.
 */
namespace solnerex.core.bundles
{
	using System;

	[Serializable]
	public class AssetBundleManifestV3
	{
		public string platform;
		public AssetBundleDescriptorV3[] bundles;
		public string[] preloadBundles;
		public int version;
		public string[] forceloadBundles;
	}
}
