/*
 * Prices the gauntlet entry in gold. Price refreshes record affordability, and the icon and price
 * are shown either way. A click shows the expiry error, a not-enough-gold message, or buys the
 * entry.
 */
using solnerex.core.commands;
using solnerex.core.localization;
using hydra.tutorials.commands;

namespace cardinal.src.gauntlet {
  internal class GauntletSoftCurrencyButton : GauntletPurchaseButton {
    /// <summary>
    /// Set by the base class's price refresh and false until the first one; onClick reads it, while
    /// Update uses canAfford.
    /// </summary>
    private bool affordable;

    protected override int getCurrencyName() {
      return hydra.enums.CurrencyNames.Gold;
    }

    protected override void handleUserCanAfford() {
      affordable = true;
      setToNormalDisplay();
    }

    protected override void handleUserCannotAfford() {
      affordable = false;
      setToNormalDisplay();
    }

    private void setToNormalDisplay() {
      icon.SetActive(true);
      label.text = price.ToString();
    }

    protected override void onClick() {
      // Expiry is checked first, so an expired entry shows the error even when gold suffices.
      if (isEntryExpired()) {
        showExpiredError();
      } else if (!affordable) {
        CommandUtil.Execute(new FailFeedbackCommand(new LocalizedString("moregoldrequired.failfeedback.label")));
      } else {
        doNormalPurchase();
      }
    }

    protected override bool canAfford() {
      // Also requires the virtual currency feature switch to be open and the wallet to be
      // initialized, so the button is disabled when either fails.
      return bulwark.GetStatus("virtualcurrencyfeature").Open
          && wallet.Initialized
          && price <= wallet.Get(hydra.enums.CurrencyNames.Gold).GetValue();
    }
  }
}
