/*
 * Shows one reward icon's quantity and tooltip, hands its sprite name to a BundleLoader built from
 * assetPathFormat and handleLoader, and, for card rewards with an archetype, feeds the archetype's
 * composition to the moz subscription provider.
 */
using solnerex.core.asynctournament;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.ui.ugui.tooltips;
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.gauntlet
{
    using RewardTypes = GauntletInfoRewardIcon.RewardTypes;

    /// <summary>
    /// Sets the icon sprite on a reward
    /// </summary>
    internal partial class GauntletInfoRewardIconRenderer : MonoBehaviour, IView<GauntletInfoRewardIcon>
    {
        [SerializeField]
        private Image Icon;

        [SerializeField]
        private Text Quantity;

        [SerializeField]
        private Sprite errorSprite;

        [SerializeField]
        private string assetPathFormat = "{0}_gauntletrewardicons_png";

        [SerializeField]
        private StringTooltipSource tooltip;

        [SerializeField]
        private SubscriptionProvider moz;

        private GauntletInfoRewardIcon model;
        public GauntletInfoRewardIcon Model
        {
            get
            {
                return model;
            }
            set
            {
                // Assigning the same instance again does nothing; any other value, including null,
                // refreshes the view through update.
                if (model != value)
                {
                    model = value;
                    this.update();
                }
            }
        }

        private BundleLoader<Sprite> loader;

        void Awake()
        {
            // The loader is created before update runs so the first refresh can set its AssetName.
            this.loader = new BundleLoader<Sprite>(new ComponentTracker(this), assetPathFormat, this.handleLoader);
            this.update();
        }

        private void update()
        {
            // A Model assigned before Awake finds no loader yet and leaves the row hidden; Awake's
            // own call to update then shows it.
            if (this.model == null || this.loader == null)
            {
                this.Icon.enabled = false;
                this.Quantity.enabled = false;
                tooltip.TooltipString = null;
                this.moz.gameObject.SetActive(false);                
            }
            else
            {
                this.Quantity.enabled = true;
                this.Quantity.text = this.model.Amount.ToString();
                // The reward's sprite name goes to the loader created in Awake with
                // assetPathFormat and handleLoader.
                this.loader.AssetName = this.model.SpriteName;
                tooltip.TooltipString = model.Tooltip;

                // Only Card rewards get the moz composition; Avatar, Pack and the rest hide it,
                // even when they carry an archetype.
                if(model.RewardType == RewardTypes.Card && null != this.model.Archetype)
                {
                    this.moz.Data = model.Archetype.Composition;
                    this.moz.gameObject.SetActive(true);
                }
                else
                {
                    this.moz.gameObject.SetActive(false);
                }
            }
        }
    }
}
