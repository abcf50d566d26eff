/*
 * Real-money price for one store product: the display string and purchasability are read from the
 * IAP store catalog on each access, and its version is the store's.
 */
using cardinal.src.commerce;
using solnerex.core;
using solnerex.iap.store;
using hydra.enums;

namespace cardinal.commerce
{
    public class RMTPriceData : PriceData
    {
        private readonly string rmtProductId;
        private readonly IAPStoreModel store;

        public RMTPriceData(string rmtProductId) : base(CurrencyNames.Rmt)
        {
            this.rmtProductId = rmtProductId;
            Finder.FindOrThrow(out store);
        }
        
        public override ulong Version { get { return store.Version; } }

        public override string DisplayPrice { get { return store.Catalog[rmtProductId].PriceString; } }

        /// <summary>
        /// Requires both an available store and a purchasable catalog entry for this product.
        /// </summary>
        public override bool CanAfford { get { return store.IsStoreAvailable && store.Catalog[rmtProductId].Purchaseable; } }
    }
}
