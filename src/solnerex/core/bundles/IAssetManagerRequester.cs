namespace solnerex.core.bundles
{
    /// <summary>
    /// Finds the bundle that holds an asset and hands out one shared download request per bundle
    /// file.
    /// </summary>
    public interface IAssetManagerRequester
    {
        string PlatformFolder { get; }

        AssetBundleRequest RequestAsset(string assetName, RefCounted<AssetBundleRequest>.CleanupHandler handler);
        AssetBundleRequest RequestManifestBundle(IAssetBundle descriptor, RefCounted<AssetBundleRequest>.CleanupHandler handler);
        void RemoveRequest(string key);
        bool DoesAssetExistInManifest(string name);
        void Reset();
        void Cleanup();
    }
}
