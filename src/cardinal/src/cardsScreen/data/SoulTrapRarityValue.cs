/*
 * Shows the melt profit for one rarity as a localized, number-formatted label with a gem icon.
 * When that profit is zero or less, it clears the label and hides the icon.
 */
using cardinal.src.localization;
using solnerex.core;
using game.commerce;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen.data
{
    [RequireComponent(typeof(Text))]
    public class SoulTrapRarityValue : VersionedSubscriber<MeltAllModel>
    {
        [SerializeField] private Rarities rarity;

        [SerializeField] private GameObject gemIcon;

        private Text label;
        private LocaleProvider localeProvider;

        private void Awake()
        {
            label = GameObjectUtil.GetComponentOrThrow<Text>(gameObject);
            // The label stays blank until the first dirty update fills it.
            label.text = null;
        }

        protected override void start()
        {
            base.start();
            // dirtyUpdate relies on this provider for number formatting.
            Finder.FindOrThrow(out localeProvider);
        }

        protected override void dirtyUpdate()
        {
            int profit = model.GetProfitByRarity(rarity);
            if (profit > 0)
            {
                string formattedNumber = localeProvider.LocalizeNumberFormat(profit);
                label.text = L.LT("soultrap.valueLabel.byValue", formattedNumber);
            }
            else
            {
                label.text = string.Empty;
            }

            gemIcon.SetActive(profit > 0);
        }
    }
}
