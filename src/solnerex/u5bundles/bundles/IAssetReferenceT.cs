using System.Collections;
using Object = UnityEngine.Object;

namespace solnerex.u5bundles.bundles
{
    /// <summary>
    /// A typed asset reference; Load is run as a coroutine and sets Asset when it ends.
    /// </summary>
    public interface IAssetReference<T> : IAssetReference where T : Object
    {
        new T Asset { get; }
        IEnumerator Load(string assetName, string baseAssetName);
    }
}
