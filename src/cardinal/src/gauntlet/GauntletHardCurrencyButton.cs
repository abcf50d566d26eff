/*
 * A gauntlet entry button priced in the Tickets currency, overriding hooks of
 * GauntletPurchaseButton. The two afford handlers record in hasTickets which case applies, and set
 * the price label and the maintenance icon's real-money flag. onClick and canAfford then branch on
 * that flag, so a click with enough tickets buys directly and one without is passed on to a store
 * tile.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.switchboard;
using solnerex.iap.store;
using hydra.enums;

namespace cardinal.src.gauntlet
{
    public class GauntletHardCurrencyButton : GauntletPurchaseButton
    {
        [UnityEngine.SerializeField]
        private cardinal.src.store.ui.SetStoreMaintenanceIconDisplay maintenanceDisplay;

        private IAPStoreModel store;
        private bool hasTickets;
        private bool havePrice = true;

        protected override int getCurrencyName()
        {
            return CurrencyNames.Tickets;            
        }

        protected override void Start()
        {
            base.Start();
            Finder.FindOrThrow(out store);
        }

        protected override void handleUserCanAfford()
        {
            hasTickets = true;
            label.text = price.ToString();
            maintenanceDisplay.IsRMTPurchase = false;
        }
        protected override void handleUserCannotAfford()
        {
            hasTickets = false;
            label.text = price.ToString();
            maintenanceDisplay.PriceError = false;
            maintenanceDisplay.IsRMTPurchase = true;
        }

        protected override void onClick()
        {
            // The expiry check comes first, so an expired entry shows its error even when tickets
            // are held; without a StoreTileButton on the same object, a click lacking tickets does
            // nothing.
            if(isEntryExpired())
            {
                showExpiredError();
            }
            else if (hasTickets)
            {
                doNormalPurchase();
            }
            else
            {
                StoreTileButton tile = this.GetComponent<StoreTileButton>();
                if(null != tile)
                {
                    tile.OnClick();
                }
            }
        }

        protected override bool canAfford()
        {
            if (hasTickets)
            {
                return bulwark.GetStatus("realcurrencyfeature").Open;
            }
            else
            {
                return havePrice ? bulwark.GetStatus("realcurrencyfeature").Open : false;
            }
        }
    }
}
