/*
 * Shows a card's info dialog in a loop so the player can queue soul summons (buys) and soul traps
 * (sells) of the selected card, then commits when the dialog closes without a button press. A
 * CardCommerceData tracks prices and the queued count, and a CardFamilyData built from it lists
 * the card and its upgrades. Both are handed to ShowDialog with the button and result data. Each
 * press plays an animation, adjusts the queued count and reopens the dialog. On commit, deck
 * changes go first, then the transaction, then the new-player quest check.
 */
using System;
using System.Linq;
using System.Collections;
using solnerex.core.archetypes;
using hydra.deckeditor;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core;
using hydra.attributes;
using cardinal.src.cardsScreen.data;
using cardinal.src.commerce.permits;
using cardinal.src.commerce.commands;
using hydra.collection.data;
using solnerex.core.collection;
using hydra.commerce;
using cardinal.src.ui.commands;
using solnerex.core.data.composition;
using hydra.enums;
using solnerex.core.commerce;
using cardinal.src.dailyGoals;
using cardinal.src.dailyGoals.models;
using cardinal.src.deck;

namespace cardinal.src.cardsScreen.commands {
    public class ShowCardInfo : Command {
        private readonly ArchetypeID selectedArchetype;
        private readonly ArchetypeStacks stacks;
        private readonly Archetypes archetypes;
        private readonly SinglesCommerceProvider singles;
        private readonly solnerex.core.commerce.singles.SinglesProvider prices;
        private readonly CardInfoDisplay display;
        private readonly ICurrencyWallet budget;
        private readonly ArchetypeUseProvider usage;

        public ShowCardInfo(ArchetypeID id, ArchetypeStacks stacks, Archetypes archetypes, SinglesCommerceProvider singles, solnerex.core.commerce.singles.SinglesProvider prices, CardInfoDisplay display, ICurrencyWallet budget, ArchetypeUseProvider usage) {
            selectedArchetype = id;
            this.archetypes = archetypes;
            this.stacks = stacks;
            this.singles = singles;
            this.prices = prices;
            this.display = display;
            this.budget = budget;
            this.usage = usage;
        }

        protected override IEnumerator execute() {
            var done = false;

            var archetype = stacks.Get(selectedArchetype).Archetype;
            var premium = archetype.GetAttribute(HydraAttributes.IsPremium).Value;
            var parent = archetype.GetAttribute(HydraAttributes.Parent).Value;
            var reprints = archetype.GetAttribute(HydraAttributes.OtherVersions).Value;
            // Levelable cards get no summon or trap buttons below, so for them any close of the
            // dialog commits.
            var isLevelable = archetype.Composition.GetOne<CardProgressionData>().CanLevel;
            var timeAvailable = archetype.GetAttribute(HydraAttributes.AvailableOnDate).Value;
            var monthAvailable = archetype.GetAttribute(HydraAttributes.HydraAvailableAfterIntervalIndex).Value;
            var collection = Finder.FindOrThrow<Collection>();

            var commerce = new CardCommerceData(stacks.Get(selectedArchetype), stacks, singles, prices, budget, usage);
            // The family is built from commerce, so the selected card's entry is commerce's stack,
            // whose count includes queued summons and traps.
            var family = new CardFamilyData(selectedArchetype, stacks, archetypes, display.GetLevelPerkScheduleID(selectedArchetype), commerce);

            var craftingPermits = new CraftingPermits(archetypes, collection, selectedArchetype);
            var prefab = display.GetDialogPrefab(family, isLevelable);

            var buttons = new DialogButtonsData(true);

            FaustianButton summonButton = null;
            FaustianButton trapButton = null;
            // The dialog writes the index of the pressed button into this object. The value is
            // read after each showing.
            var result = new DialogReturnData();
            var data = new DataComposition(commerce, family, buttons, result, 
                craftingPermits, new HydraCardSetData(new solnerex.core.attributes.ReadOnlyAttributes(archetype)),
                new DialogTitleData("cardinfo.title"));
            var soulSummonQuest = new BreadcrumbModel("SoulSummon");

            while (!done) {
                // Buttons are rebuilt on every pass. Without a crafting permit, or for a levelable
                // card, the list is emptied and the button references are nulled so no click
                // branch can match.
                if (isLevelable || !craftingPermits.HasPermission) {
                    summonButton = null;
                    trapButton = null;
                    buttons.Buttons.Clear();
                } else {
                    var localeProvider = Finder.FindOrThrow<localization.LocaleProvider>();
                    summonButton = new FaustianButton(true, commerce, localeProvider);
                    trapButton = new FaustianButton(false, commerce, localeProvider);
                    // The set order fixes the indices later read from ClickedButtonIndex. The
                    // clicked entry is matched back to these two objects by reference.
                    buttons.Buttons.Set(trapButton, summonButton);
                }
                // Reset before each showing so that closing without a press leaves -1, which is
                // read as a commit. Pressing the button at index 1 leaves 1, which is handled as a
                // click.
                result.ClickedButtonIndex = -1;
                var dialog = new ShowDialog(prefab, data);
                // Yielding each dialog step makes this coroutine wait until the dialog is
                // finished.
                while (dialog.MoveNext()) {
                    yield return dialog.Current;
                }
                var commit = result.ClickedButtonIndex < 0;
                if (!commit) {
                    var clicked = buttons.Buttons[result.ClickedButtonIndex];
                    if (summonButton != null && clicked == summonButton) {
                        // The price is read before the queued count is increased, so the animation
                        // shows the price of this summon rather than the next one.
                        var command = new SoulSummonAnimation(archetype, commerce.PriceSummon);
                        // Only the queued count changes here. The purchase itself is sent at
                        // commit.
                        commerce.AddOneSummonToTransaction();
                        yield return command;
                    } else if (trapButton != null && clicked == trapButton) {
                        var allow = true;
                        // When summons are queued, a trap reverses one of them, so both
                        // confirmations are skipped.
                        if (!commerce.IsSoulSummoning()) {
                            if (allow) { //currency check
                                // The amount checked is the currency already queued plus this
                                // trap's price.
                                var confirm = new ConfirmCurrencyOverflow((commerce.CurrencyToAdd + commerce.PriceTrap), CurrencyNames.SoulGems);
                                yield return confirm;
                                allow = !confirm.Denied;
                            }
                            if (allow) { //deck delete check
                                // Count after removing one copy. For example, 3 copies on the
                                // commerce stack gives 2.
                                var confirm = new ConfirmDeckMod(commerce.Stack.Archetype.ArchetypeID, Convert.ToUInt32(commerce.Stack.Count - 1));
                                yield return confirm;
                                allow = !confirm.Denied;
                            }
                        }
                        if (allow) {
                            // As with summoning, the price is taken before the queued count is
                            // lowered.
                            var command = new SoulTrapAnimation(archetype, commerce.PriceTrap);
                            commerce.AddOneTrapToTransaction();
                            yield return command;
                        }
                    }
                }
                if (commit) {
                    if (commerce.IsSoulTrapping()) {
                        // Deck changes are committed with the final count, which already includes
                        // queued traps, before the sale transaction runs.
                        yield return new CommitDeckMod(commerce.Stack.Archetype.ArchetypeID, Convert.ToUInt32(commerce.Stack.Count));
                    }
                    // Null when the queued count is zero. For example, one summon followed by one
                    // trap cancels out.
                    var transaction = commerce.GetPendingTransaction();
                    if (transaction != null) {
                        yield return transaction;
                    }

                    // Runs on every commit, even when nothing was bought or sold.
                    yield return CommandUtil.Execute(new ExpectNewPlayerQuest("SoulSummon", true));
                    done = true;
                }
            }
        }
    }
}
