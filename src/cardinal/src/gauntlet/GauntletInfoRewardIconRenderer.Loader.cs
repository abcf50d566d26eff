using solnerex.u5bundles.bundles;
using UnityEngine;

namespace cardinal.src.gauntlet
{
    internal partial class GauntletInfoRewardIconRenderer
    {
        /// <summary>
        /// Shows the loaded icon, or the error sprite if the load failed; the icon stays hidden
        /// while there is no sprite.
        /// </summary>
        private void handleLoader()
        {
            if (loader.State == BundleLoader<Sprite>.States.Loaded)
            {
                Icon.sprite = loader.Asset;
            }
            else if (loader.State == BundleLoader<Sprite>.States.Error)
            {
                Icon.sprite = errorSprite;
            }
            Icon.enabled = Icon.sprite != null;
        }
    }
}
