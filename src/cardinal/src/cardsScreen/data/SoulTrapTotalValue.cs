/*
 * Shows the model's total melt profit as a localized label, formatting the number with the locale
 * provider found in start. Unlike the per-rarity label, it shows a value even when the total is
 * zero.
 */
using cardinal.src.localization;
using solnerex.core;
using game.commerce;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen.data
{
    [RequireComponent(typeof(Text))]
    public class SoulTrapTotalValue : VersionedSubscriber<MeltAllModel>
    {
        private Text label;
        private LocaleProvider localeProvider;

        private void Awake()
        {
            label = GameObjectUtil.GetComponentOrThrow<Text>(gameObject);
            label.text = null;
        }

        protected override void start()
        {
            base.start();
            Finder.FindOrThrow(out localeProvider);
        }

        protected override void dirtyUpdate()
        {
            string formattedNumber = localeProvider.LocalizeNumberFormat(model.TotalProfit);
            label.text = L.LT("soultrap.valueLabel.byValue", formattedNumber);
        }
    }
}
