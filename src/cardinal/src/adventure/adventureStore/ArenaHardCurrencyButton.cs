/*
 * Arena purchase button priced in Tickets. On click, an expired offer shows an error, an
 * affordable one buys directly, and otherwise the store tile's ticket purchase runs first, with
 * the arena purchase retried only if the tickets are now affordable. dirtyUpdate spawns a tutorial
 * pointer while the PvE unlock tutorial is on and the price is affordable.
 */
using System.Collections;
using cardinal.adventure.adventureStore;
using cardinal.adventure.commands;
using cardinal.cards.data;
using cardinal.data;
using cardinal.preferences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.iap.store;
using hydra.enums;
using hydra.tutorials.commands;
using UnityEngine;

namespace cardinal.src.adventure.adventureStore
{
    public sealed class ArenaHardCurrencyButton : ArenaPurchaseButton {

        [SerializeField] private TriggeredInstantiator doinkerCreator;
        [SerializeField] private StoreTileButton storeTileButton;

        private IAPStoreModel store;
        private ProductsProvider productsProvider;

        protected override int getCurrencyName() {
            return CurrencyNames.Tickets;
        }

        protected override void start()
        {
            base.start();
            Finder.FindOrThrow(out productsProvider);
            Finder.FindOrThrow(out store);
        }

        protected override void dirtyUpdate() {
            if(Prefs.ShowAdventurePVEUnlockTutorial && model.CanAfford) {
                doinkerCreator.Instantiate();
            }
        }

        protected override void onClick() {
            if(purchaseModel.IsExpired) {
                showExpiredError();
            }
            else if(purchaseModel.CanAfford) {
                purchaseModel.GetPurchaseCommand().Execute();
            }
            else
            {
                ticketPurchase().Execute();
            }
        }

        /// <summary>
        /// CanAfford is checked again after the ticket purchase, so the arena purchase runs only if
        /// the ticket purchase left enough Tickets.
        /// </summary>
        private IEnumerator ticketPurchase()
        {
            yield return storeTileButton.GetPurchaseCommand();

            if(purchaseModel.CanAfford) {
                yield return purchaseModel.GetPurchaseCommand();
            }
        }

        /// <summary>
        /// The button stays interactable when the price is unaffordable, so that a click can route
        /// to the ticket purchase.
        /// </summary>
        protected override bool getInteractable() {
            return !purchaseModel.IsBulwarked;
        }
    }
}
