/*
 * Fixed price in one virtual currency, with affordability, display and version driven by the
 * wallet and locale provider.
 */
using cardinal.src.commerce;
using cardinal.src.localization;
using solnerex.core;
using solnerex.core.commerce;

namespace cardinal.commerce
{
    public class VirtualPriceData : PriceData
    {
        public readonly int Price;
        private readonly WalletProvider wallet;
        private readonly LocaleProvider localeProvider;

        public VirtualPriceData(int currency, int price) : base(currency)
        {
            Finder.FindOrThrow(out wallet);
            Finder.FindOrThrow(out localeProvider);
            Price = price;
        }

        /// <summary>
        /// Compares the wallet balance for this currency with the price: balance 150 and price 200
        /// gives false, while 200 and 200 gives true.
        /// </summary>
        public override bool CanAfford { get { return wallet.Get(Currency).GetValue() >= Price; } }

        public override string DisplayPrice { get { return localeProvider.LocalizeNumberFormat(Price); } }

        public override ulong Version { get { return wallet.Version; } }
    }
}
