/*
 * Holds the soul summon (buy) and soul trap (sell) state for one card: prices, whether each action
 * is allowed and why not, the currency budget, and a queued count of copies. Every getter calls
 * update(), which recomputes all of this only when the summed Version of this component and its
 * sources has changed. The queued count lives in a SingleTransactionModel, where positive means
 * buys and negative means sells. GetPendingTransaction turns that count into a purchase or sale
 * command. For cards that can be summoned or trapped at all, an action that reverses the queued
 * direction counts as an undo and is allowed before any other check.
 */
using solnerex.core.collection;
using solnerex.core.archetypes;
using hydra.attributes;
using hydra.deckeditor;
using System;
using hydra.commerce;
using cardinal.src.dailyGoals;
using solnerex.core.commerce;
using solnerex.core.localization;
using solnerex.core.commands;
using solnerex.core.commerce.singles;
using System.Linq;
using solnerex.core.ids;
using cardinal.src.commerce;
using hydra.enums;
using solnerex.core.deck;
using solnerex.core.account;
using cardinal.src.account;
using cardinal.src.deck;
using UnityEngine;
using solnerex.core;
using solnerex.core.data.composition;
using cardinal.src.card;
using System.Collections.Generic;
using cardinal.src.cardsScreen.commands;
using System.Collections;
using solnerex.core.commerce.commands;

namespace cardinal.src.cardsScreen.data {
    public class CardCommerceData : VersionedDataComponent {
        /// <summary>
        /// Reason key set when the budget is below the next summon price.
        /// </summary>
        public const string CANT_AFFORD_KEY = "cardinfo.summon.tooltip.cantAfford";

        /// <summary>
        /// Stack created from the archetype in the constructor. update() sets its Count to the
        /// collection count plus the queued count.
        /// </summary>
        private readonly ArchetypeStack stack;
        private readonly ArchetypeStacks stacks;
        private readonly HydraRarityData rarity;
        private readonly PremiumCardData premium;
        private readonly ArchetypeTags tags;
        private readonly SinglesCommerceProvider singles;
        private readonly solnerex.core.commerce.singles.SinglesProvider prices;
        private readonly ICurrencyWallet wallet;
        private readonly ArchetypeUseProvider usage;
        private readonly CardProgressionData progression;
        private readonly Decks decks;
        private readonly FeatureLocks locks;
        /// <summary>
        /// Holds the queued count, the currency it adds, the next buy and sell prices, and the
        /// itemized list for the final transaction.
        /// </summary>
        private readonly SingleTransactionModel price;
        private readonly CurrencyCapProvider caps;

        private readonly LocalizedString noTrapReason = new LocalizedString();
        private readonly LocalizedString noSummonReason = new LocalizedString();

        private int priceTrap;
        private int priceSummon;

        private bool allowTrap;
        private bool allowSummon;
        /// <summary>
        /// Wallet value plus queued currency, limited by the soul gem hard cap when one exists.
        /// </summary>
        private int budget;

        /// <summary>
        /// Version seen by the last update(). Getters recompute only when Version differs from it.
        /// </summary>
        private ulong cachedVersion;

        public CardCommerceData(ArchetypeStack stack, ArchetypeStacks stacks, SinglesCommerceProvider singles, solnerex.core.commerce.singles.SinglesProvider prices, ICurrencyWallet wallet, ArchetypeUseProvider usage) {
            // The stack is a new one made from the archetype, not the stack passed in. update()
            // overwrites its Count.
            this.stack = stacks.Create(stack.Archetype);
            this.stacks = stacks;
            this.singles = singles;
            this.prices = prices;
            this.wallet = wallet;
            this.usage = usage;

            price = new SingleTransactionModel(stack.Archetype.ArchetypeID, prices);

            stack.Archetype.GetOne(out this.rarity);
            stack.Archetype.GetOne(out this.premium);
            stack.Archetype.GetOne(out this.tags);
            stack.Archetype.GetOne(out this.progression);

            Finder.FindOrThrow(out this.decks);
            Finder.FindOrThrow<AccountProvider>().Account.GetOne(out this.locks);

            Finder.FindOrThrow(out this.caps);
        }

        public ArchetypeID ArchetypeID {
            get {
                return stack.Archetype.ArchetypeID;
            }
        }

        public ArchetypeStack Stack {
            get {
                return stack;
            }
        }

        public int PriceTrap {
            get {
                update();
                return priceTrap;
            }
        }

        public int PriceSummon {
            get {
                update();
                return priceSummon;
            }
        }

        public bool AllowTrap {
            get {
                update();
                return allowTrap;
            }
        }

        public LocalizedString NoTrapReason {
            get {
                update();
                return noTrapReason;
            }
        }

        public bool AllowSummon {
            get {
                update();
                return allowSummon;
            }
        }

        public LocalizedString NoSummonReason {
            get {
                update();
                return noSummonReason;
            }
        }

        public bool GetAllowed(bool isSummon) {
            // Lets a caller that handles both buttons pick the summon or trap value with one flag.
            // The same applies to GetDisabledReason and GetPrice.
            return isSummon ? AllowSummon : AllowTrap;
        }

        public LocalizedString GetDisabledReason(bool isSummon) {
            return isSummon ? NoSummonReason : NoTrapReason;
        }

        public int GetPrice(bool isSummon) {
            return isSummon ? PriceSummon : PriceTrap;
        }

        public int Budget {
            get {
                update();
                return budget;
            }
        }

        public int CurrencyToAdd {
            get {
                update();
                return price.CurrencyToAdd;
            }
        }

        public void AddOneSummonToTransaction() {
            price.CountToAdd += 1;
        }

        /// <summary>
        /// A trap lowers the queued count. If summons were queued, this cancels one of them instead
        /// of adding a sale.
        /// </summary>
        public void AddOneTrapToTransaction() {
            price.CountToAdd -= 1;
        }

        public bool IsBetterPrice(bool isSummon) {
            // A summon is a better deal when its next price is below the default buy price. A trap
            // is a better deal when its next price is above the default sell price.
            return isSummon ? PriceSummon < price.DefaultBuyPrice : PriceTrap > price.DefaultSellPrice;
        }

        /// <summary>
        /// A summon undoes a queued trap when the count is negative, and a trap undoes a queued
        /// summon when it is positive.
        /// </summary>
        public bool IsUndo(bool isSummon) {
            return isSummon ? price.CountToAdd < 0 : price.CountToAdd > 0;
        }

        public bool IsSoulTrapping() {
            return price.CountToAdd < 0;
        }

        public bool IsSoulSummoning() {
            return price.CountToAdd > 0;
        }

        /// <summary>
        /// The purchase is shown with a spinner, while the sale is returned as is. A zero count
        /// returns null, which ShowCardInfo skips.
        /// </summary>
        public IEnumerator GetPendingTransaction() {
            if (price.CountToAdd > 0) {
                return new PurchaseArchetypesTransaction(price.Itemized, HACKY_CurrencyLookup.GetCurrencyName(CurrencyNames.SoulGems)).WithSpinner();
            } else if (price.CountToAdd < 0) {
                return new SellArchetypes(price.Itemized, CurrencyNames.SoulGems);
            }
            return null;
        }

        void update() {
            if (cachedVersion != this.Version) {
                cachedVersion = Version;
                // For example, 3 copies in the collection with two traps queued gives a count of
                // 1.
                stack.Count = stacks.GetCount(this.ArchetypeID) + price.CountToAdd;

                var cap = caps.GetCap(CurrencyNames.SoulGems);
                // For example, a wallet of 100 and queued currency of 30 gives 130. A hard limit
                // of 120 then lowers the budget to 120.
                budget = wallet.GetValue() + price.CurrencyToAdd;
                if (cap.HasValue) { //possible cap
                    budget = Mathf.Min(cap.Value.HardLimit, budget);
                }

                // In this branch both actions are refused with empty reasons. The two prices are
                // not recomputed and keep their earlier values, which are zero on the first
                // update.
                if (
                    this.rarity.Rarity == null || //different category of cards
                    this.progression.CanLevel //levelable card
                    ) {
                    allowSummon = false;
                    allowTrap = false;
                    this.noTrapReason.Clear();
                    this.noSummonReason.Clear();
                } else {
                    // The summon checks run in a fixed order, and the first matching one sets the
                    // reason: undo, invalid rarity, not summonable, owned limit, then budget.
                    priceSummon = price.NextBuyPrice;
                    if (IsUndo(true)) {
                        this.allowSummon = true;
                        this.noSummonReason.Clear();
                    } else if (rarity.Value == Rarities.Invalid) { //can't summon Invalid
                        this.allowSummon = false;
                        this.noSummonReason.Set("cardinfo.summon.tooltip.cannotsummonspecial");
                    } else if (!tags.CanSoulSummon) { //can't summon unobtainable cards
                        this.allowSummon = false;
                        if (tags.SpecialRarity != null) {
                            // The reason key is built from the special rarity's name, so each
                            // special rarity needs a matching localization key.
                            this.noSummonReason.Set(string.Format("cardinfo.summon.tooltip.cannotsummon{0}", EnumUtil.GetName(tags.SpecialRarity.Value)));
                        } else {
                            this.noSummonReason.Set("cardinfo.summon.tooltip.cannotsummonspecial");
                        }
                    } else if (singles.Summonable(ArchetypeID) - price.CountToAdd < 1) {
                        this.allowSummon = false;
                        this.noSummonReason.Set("cardinfo.summon.tooltip.maxOwned");
                    } else if (budget < priceSummon) { //can't afford
                        this.allowSummon = false;
                        this.noSummonReason.Set(CANT_AFFORD_KEY);
                    } else {
                        this.allowSummon = true;
                        this.noSummonReason.Clear();
                    }

                    priceTrap = price.NextSellPrice;
                    // Trap checks follow the same pattern: undo, feature lock, not trappable, none
                    // owned, then whether a valid deck could still be built without the card.
                    if (IsUndo(false)) {
                        this.allowTrap = true;
                        this.noTrapReason.Clear();
                    } else if (locks.LandingAccessLimited) { //can't trap because current quest
                        this.allowTrap = false;
                        this.noTrapReason.Set("tutorial.deckEditor.soulTrap.unavailable");
                    } else if (!tags.CanSoulTrap) { //can't trap special cards
                        this.allowTrap = false;
                        this.noTrapReason.Set("cardinfo.trap.tooltip.cantTrapSpecial");
                    } else if (this.stack.Count < 1) { //not owned
                        this.allowTrap = false;
                        this.noTrapReason.Set("cardinfo.trap.tooltip.noneOwned");
                    } else if (!CanBuildDeckIfCardSold.IsCardSellable(this.stack)){ //can't trap because no valid deck could be built
                        this.allowTrap = false;
                        setNoTrapReasonWithNoDecksBuildableInfo(this.stack.Archetype.ArchetypeID);
                    } else {
                        this.allowTrap = true;
                        this.noTrapReason.Clear();
                    }
                }
            }
        }

        void setNoTrapReasonWithInvalidateDecksInfo(ArchetypeID trappedCardID) {
            string key = "cardinfo.trap.tooltip.willInvalidateDecks";
            object[] args = null;

            List<DeckComponent> convertedDecks = new List<DeckComponent>();
            foreach (var deck in decks.All) {
                IEnumerable<IGrouping<ArchetypeID, int>> q = from pile in deck.Value.Piles
                                                             from pair in pile.Value
                                                             group pair.Value by pair.Key;

                foreach (var archIDToCountPair in q) {
                    if (archIDToCountPair.Key == trappedCardID) {
                        convertedDecks.Add(deck.Value);
                        break;
                    }
                }
            }

            if (convertedDecks.Count == 1) {
                key = "cardinfo.trap.tooltip.willInvalidateOneDeck";
                args = new object[] { GetName(convertedDecks[0]) };
            } else if (convertedDecks.Count == 2) {
                key = "cardinfo.trap.tooltip.willInvalidateTwoDecks";
                args = new object[] { GetName(convertedDecks[0]), GetName(convertedDecks[1]) };
            } else if (convertedDecks.Count > 2) {
                key = "cardinfo.trap.tooltip.willInvalidateMoreThanTwoDecks";
                args = new object[] { GetName(convertedDecks[0]), convertedDecks.Count - 1 };
            }

            if(args != null) {
                noTrapReason.Set(key, args);
            } else {
                noTrapReason.Set(key);
            }

        }

        void setNoTrapReasonWithNoDecksBuildableInfo(ArchetypeID trappedCardID) {
            string key = "cardinfo.trap.tooltip.novaliddecks";
            // Passes each banned color from CanBuildDeckIfCardSold as its own color string,
            // formatted one color at a time.
            var args = 
                CanBuildDeckIfCardSold.BannedColors.Select(
                    (Colors x) => ColorStringUtil.GetString(new [] { x }, null)
                ).ToArray();

            noTrapReason.Set(key, args);
        }

        static string GetName(DeckComponent deck) {
            return deck.GetOne<NameLookup>().Name;
        }

        public override ulong Version {
            get {
                // The versions of every source are summed, so a rise in any of them changes this
                // value and makes update() recompute.
                return base.Version + this.singles.Version + this.rarity.Version + this.wallet.Version + this.stacks.Version + this.usage.Version + this.locks.Version + this.price.Version + this.caps.Version;
            }
        }
    }
}
