// Stand-in for the game engine's AssetBundleRequest: an asset loading from an archive. The
// stand-in's archives hold only blank placeholders, so the load is done at once.
namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
