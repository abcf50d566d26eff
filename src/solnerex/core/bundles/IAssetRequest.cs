using Object = UnityEngine.Object;

namespace solnerex.core.bundles
{
    /// <summary>
    /// A request for one asset of type T; Asset is set once State reads Loaded.
    /// </summary>
    public interface IAssetRequest<T> where T : Object
    {
        T Asset { get; }
        AssetRequestStates State { get; }
    }
}
