using System;
using cardinal.src.localization;
using solnerex.core;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace cardinal.src.packsStore
{
    internal class MultiPackPurchaseCountRenderer : VersionedSubscriber<MultiPackPurchaseCountComponent>
    {
        [SerializeField]
        private Text counterText;
        [SerializeField]
        private Text priceText;


        private LocaleProvider localeProvider;
        
        private void Awake()
        {
            this.counterText.text = string.Empty;
            this.priceText.text = string.Empty;
        }

        protected override void start()
        {
            base.start();
            localeProvider = Finder.FindOrThrow<LocaleProvider>();
        }

        protected override void dirtyUpdate()
        {
            counterText.text = localeProvider.LocalizeNumberFormat(model.Count);
            priceText.text = localeProvider.LocalizeNumberFormat(model.Count * model.Price);
        }
        
    }
}
