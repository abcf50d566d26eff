using Object = UnityEngine.Object;

namespace solnerex.u5bundles.bundles
{
    /// <summary>
    /// An asset held on behalf of a tracked source; the asset is released once the source dies.
    /// </summary>
    public interface IAssetReference
    {
        Object Asset { get; }
        bool StillAlive();
        string GetSourceName();
    }
}
