/*
 * Computes how much selling surplus cards would earn, in total and for each rarity: it takes
 * extras from SinglesCommerceProvider and prices them with SinglesProvider sell prices. It also
 * tracks whether the melt-all view is open. Profit figures are recomputed lazily on read, whenever
 * Version, the sum of its own version and its three sources' versions, differs from the cached
 * value. Open and Close flip IsOpen, throw when called twice in a row, and mark the model dirty.
 */
namespace game.commerce
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using solnerex.core;
    using solnerex.core.archetypes;
    using solnerex.core.commerce.singles;
    using solnerex.core.data.composition;
    using hydra.enums;
    using hydra.commerce;

    public class MeltAllModel : VersionedDataComponent
    {
        private readonly SinglesCommerceProvider singles;
        private readonly SinglesProvider prices;
        private readonly Archetypes archetypes;

        public MeltAllModel()
        {
            Finder.FindOrThrow(out this.singles);
            Finder.FindOrThrow(out this.prices);
            Finder.FindOrThrow(out this.archetypes);
        }

        public ReadOnlyDictionary<ArchetypeID, uint> Extras
        {
            get { return singles.Extras; }
        }

        private readonly Dictionary<Rarities, int> profitByRarity = new Dictionary<Rarities, int>();

        /// <summary>
        /// A rarity with no extras yields 0, because TryGetValue leaves profit at its default.
        /// </summary>
        public int GetProfitByRarity(Rarities rarity)
        {
            this.updateProfit();

            int profit;
            this.profitByRarity.TryGetValue(rarity, out profit);

            return profit;
        }

        public uint GetExtrasByRarity(Rarities rarity)
        {
            return this.singles.GetExtras(rarity);
        }

        private int totalProfit;

        public int TotalProfit
        {
            get
            {
                this.updateProfit();

                return this.totalProfit;
            }
        }

        private ulong cachedVersion;

        private void updateProfit()
        {
            if (this.cachedVersion != this.Version)
            {
                this.cachedVersion = this.Version;

                this.totalProfit = 0;
                this.profitByRarity.Clear();

                // While archetypes are uninitialized, the profits stay zero but the version is
                // still cached, so they are recomputed only after some source version changes.
                if (this.archetypes.Initialized)
                {
                    foreach (var pair in this.singles.Extras)
                    {
                        // Several archetypes can share a rarity, so the amount resumes from what
                        // that rarity has already gathered.
                        Rarities rarity = this.archetypes.All[pair.Key].GetOne<HydraRarityData>().Rarity.Value;
                        int amount;
                        this.profitByRarity.TryGetValue(rarity, out amount);

                        foreach (var info in this.prices.GetSellPrices(pair.Key, pair.Value))
                        {
                            // A price entry with cost 5 and quantity 3 adds 15 both to its
                            // rarity's amount and to the total.
                            int total =  info.Cost * Convert.ToInt32(info.Quantity);
                            amount += total;
                            this.totalProfit += total;
                        }

                        this.profitByRarity[rarity] = amount;
                    }

                }
            }
        }

        public IEnumerable<PriceInfo> GetExtrasSale()
        {
            // Flattens the sell price entries of every extra into one sequence; it is evaluated
            // lazily, each time it is enumerated.
            return this.Extras.SelectMany(pair => this.prices.GetSellPrices(pair.Key, pair.Value));
        }

        public bool IsOpen { get; private set; }

        public void Open()
        {
            if (this.IsOpen)
            {
                throw new InvalidOperationException("Already Open.");
            }

            this.IsOpen = true;
            this.markDirty();
        }

        public void Close()
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException("Not Open.");
            }

            this.IsOpen = false;
            this.markDirty();
        }

        public override ulong Version
        {
            // Summing the versions makes any change in the singles, prices or archetypes data
            // invalidate the cached profits.
            get { return base.Version + this.singles.Version + this.prices.Version + this.archetypes.Version; }
        }
    }
}
