/*
 * Lane rules icon that loads its texture from an asset bundle when the model's lane matches the
 * configured lane, and otherwise disables its Image.
 */
using cardinal.src.assetBundles;
using core.src.attributes;
using core_u5bundles.Scripts.assetManagement.assetBundles;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.match.intro.laneRules
{
    [RequireComponent(typeof(Image))]
    public class LaneRulesIntroIcon : Subscriber<PlaymatLaneData>
    {
        [SerializeField] private Areas lane; 
        [SerializeField] private AssetBundleTexture abt;
        [SerializeField] private string path = "_lanerules_tga";

        private Image image;
        

        void Awake()
        {
            // Caches the Image that RequireComponent guarantees, so modelChanged can disable it.
            image = GetComponent<Image>();
        }
        protected override void modelChanged()
        {
            if (lane == model.Lane.Value)
            {
                // The bundle name is the flavor plus the path suffix, lowercased. For example,
                // flavor "Forest" with the default path gives "forest_lanerules_tga".
                string bundle = (model.Flavor + path).ToLower();
                abt.LoadAsset(bundle);
            }
            else
            {
                image.enabled = false;
            }
        }
    }
}
