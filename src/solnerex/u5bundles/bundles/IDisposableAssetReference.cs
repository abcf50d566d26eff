using System;

namespace solnerex.u5bundles.bundles
{
    /// <summary>
    /// An asset reference that its owner can release.
    /// </summary>
    public interface IDisposableAssetReference : IAssetReference, IDisposable
    {
    }
}
