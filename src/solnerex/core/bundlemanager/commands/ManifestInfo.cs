namespace solnerex.core.bundlemanager.commands
{
    /// <summary>
    /// The manifest's current version and the files, under the persistent data path, that keep it
    /// and its version.
    /// </summary>
    public class ManifestInfo
    {
        public string File { get; set; }
        public string VersionFile { get; set; }
        public int Version { get; set; }
    }
}
