/*
 * Arena purchase button priced in Gold. A click is checked in this order: an expired offer, then
 * the PvE unlock tutorial while Tickets are held, then affordability, and only then the purchase
 * runs.
 */
using cardinal.adventure.adventureStore;
using cardinal.preferences;
using solnerex.core;
using solnerex.core.commands;
using hydra.enums;
using hydra.tutorials.commands;

namespace cardinal.src.adventure.adventureStore
{
    public sealed class ArenaSoftCurrencyButton : ArenaPurchaseButton {

        protected override int getCurrencyName() {
            return CurrencyNames.Gold;
        }

        protected override void onClick()
        {
            if(purchaseModel.IsExpired) {
                showExpiredError();
            }
            else if(Prefs.ShowAdventurePVEUnlockTutorial.Get().Get() && Finder.FindOrThrow<solnerex.core.commerce.WalletProvider>().Get(CurrencyNames.Tickets).GetValue() > 0)
            {
                new FailFeedbackCommand(new solnerex.core.localization.LocalizedString("tutorial.adventure.pveUnlock.goldFail")).Execute();
            }
            else if(!purchaseModel.CanAfford) {
                new FailFeedbackCommand(new solnerex.core.localization.LocalizedString("moregoldrequired.failfeedback.label")).Execute();
            }
            else {
                purchaseModel.GetPurchaseCommand().Execute();
            }
        }

        /// <summary>
        /// Unlike the Ticket button, this button is disabled when unaffordable, so the "more gold"
        /// branch runs only if affordability changes between refresh and click.
        /// </summary>
        protected override bool getInteractable() {
            return !purchaseModel.IsBulwarked && purchaseModel.CanAfford;
        }

        protected override void dirtyUpdate()
        {
        }
    }
}
