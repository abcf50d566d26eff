// Stand-in for the game engine's ResourceRequest: an asset loading from the program's Resources.
// The stand-in's Resources hold only blank placeholders, so the load is done at once.
namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
