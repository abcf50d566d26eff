namespace solnerex.core.bundlemanager.commands
{
    /// <summary>
    /// Where the manifest and its version are downloaded from.
    /// </summary>
    public class BundleConfig
    {
        public string AssetURL { get; set; }
        public string VersionURL { get; set; }
        public string PlatformFolder { get; set; }
        public string AntiCacheMechanism { get; set; }
    }
}
