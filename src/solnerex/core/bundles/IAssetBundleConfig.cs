namespace solnerex.core.bundles
{
    /// <summary>
    /// Where bundles come from and how many download at once; load errors and retries are
    /// reported to it.
    /// </summary>
    public interface IAssetBundleConfig
    {
        string VersionURL { get; }
        string AssetURL { get; }
        bool UseVersionedAssetNames { get; }
        int MaxConcurrentRequests { get; }

        void InitConfig();
        void HandleError(string Request, string Reason);
        void HandleReattempt(string Request, int number, string status);
    }
}
