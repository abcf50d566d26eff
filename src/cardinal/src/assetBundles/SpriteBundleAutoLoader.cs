/*
 * On Start, creates a sprite bundle loader tied to this component with the serialized format
 * string and a change callback, then gives it the asset name. Each change the loader reports
 * copies its current sprite into the serialized SpriteRenderer.
 */
using cardinal.src.localization;
using solnerex.core;
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;

namespace cardinal.src.assetBundles
{
    public partial class SpriteBundleAutoLoader : MonoBehaviour
    {
        [SerializeField] private string assetNameFormat = "{0}";
        [SerializeField] private string assetName;
        [SerializeField] private SpriteRenderer imageRenderer;

        private BundleLoader<Sprite> loader;

        private void Start()
        {
            loader = new BundleLoader<Sprite>(new ComponentTracker(this), assetNameFormat, handleMatLoaderChanged);
            loader.AssetName = assetName;
        }

        // Shows the loaded sprite; none while loading or after a failed load.
        private void handleMatLoaderChanged()
        {
            imageRenderer.sprite = loader.Asset;
        }
    }
}
