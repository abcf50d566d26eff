using System.Collections.Generic;

namespace solnerex.core.bundles
{
    /// <summary>
    /// A bundle named in the manifest, with the version it has for each locale.
    /// </summary>
    public interface IAssetBundle
    {
        string Name { get; }
        IEnumerable<ListingPlatformVersioning> versionings { get; }
    }
}
