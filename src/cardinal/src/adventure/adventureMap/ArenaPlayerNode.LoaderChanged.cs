using UnityEngine;

namespace cardinal.src.adventure.adventureMap {
internal partial class ArenaPlayerNode {

    /// <summary>
    /// Puts the avatar material on the node once the loader has it.
    /// </summary>
    private void handleLoaderChanged()
    {
        if (loader.Asset != null)
        {
            imageRenderer.material = loader.Asset;
        }
    }
}
}
