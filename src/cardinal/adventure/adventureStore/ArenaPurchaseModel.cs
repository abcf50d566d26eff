/*
 * Gathers what an arena purchase needs: the product's price in one currency, its archetype, the
 * adventure mode selected at construction, and live feature and adventure state. Version sums the
 * switchboard, adventure provider and price versions, so callers can detect change by comparing
 * it. GetPurchaseCommand pairs the currency with the archetype.
 */
using cardinal.src.adventure;
using cardinal.src.commerce;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.switchboard;
using hydra.enums;

namespace cardinal.adventure.adventureStore
{
    public class ArenaPurchaseModel : IVersionedModel
    {
        public readonly ArchetypeID ArchetypeID;
        public readonly AdventureModes Mode;
        private readonly PriceData price;
        private readonly FeatureSwitchboard bulwark;
        private readonly AdventureProvider adventureProvider;

        public ArenaPurchaseModel(HydraProductData product, int currencyName, AdventureProvider adventureProvider = null,
                                  FeatureSwitchboard bulwark = null)
        {
            // Omitted dependencies are looked up with Finder.FindOrThrow.
            this.adventureProvider = adventureProvider ?? Finder.FindOrThrow<AdventureProvider>();
            this.bulwark = bulwark ?? Finder.FindOrThrow<FeatureSwitchboard>();
            // Mode is captured once; IsExpired reads the provider's current selection instead.
            Mode = this.adventureProvider.SelectedMode.Value;

            // Not null-checked here; ArenaPurchaseButton builds this model only after confirming
            // the product has this price.
            price = product.GetVirtualPrice(currencyName);
            ArchetypeID = product.GetOne<solnerex.core.archetypes.ArchetypeComponent>().ArchetypeID;
        }

        public int CurrencyName{ get { return price.Currency; } }

        public bool CanAfford { get { return price.CanAfford; } }

        public string DisplayPrice { get { return price.DisplayPrice; } }

        /// <summary>
        /// True while the "virtualcurrencyfeature" status is not open.
        /// </summary>
        public bool IsBulwarked { get { return !bulwark.GetStatus("virtualcurrencyfeature").Open; } }

        public bool IsExpired{ get
        {
            // Expired only in Chaos mode when availability is neither Open nor EntryCountdown; any
            // other mode is never expired.
            var expiredState = adventureProvider.SelectedMode == AdventureModes.Chaos
            && adventureProvider.ChaosAvailability.State != ChaosArenaAvailablility.States.Open
            && adventureProvider.ChaosAvailability.State != ChaosArenaAvailablility.States.EntryCountdown;
            return expiredState;
        } }

        public PurchaseAdventure GetPurchaseCommand()
        {
            return new PurchaseAdventure(CurrencyName, ArchetypeID);
        }

        public ulong Version { get { return this.bulwark.Version + adventureProvider.Version + price.Version; } }
    }
}
