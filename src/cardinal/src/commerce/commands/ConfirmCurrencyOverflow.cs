/*
 * Asks the player to confirm a gain that would push a currency past its hard cap. A refusal is
 * recorded in Denied for the caller to read after the command finishes. No dialog is shown when
 * the currency has no cap or when the gain fits.
 */
using System.Collections;

namespace cardinal.src.commerce.commands
{
    using cardinal.src.dialogs;
    using cardinal.src.ui.commands;
    using solnerex.core;
    using solnerex.core.commands;
    using solnerex.core.commerce;
    using solnerex.core.data.composition;
    using solnerex.core.localization;

    public class ConfirmCurrencyOverflow : Command
    {
        private readonly int profit;
        private readonly int currencyName;

        public ConfirmCurrencyOverflow(int profit, int currencyName)
        {
            this.profit = profit;
            this.currencyName = currencyName;
        }

        public bool Denied { get; private set; }

        protected override IEnumerator execute()
        {
            // GetCap throws if the cap provider has not yet received its caps.
            var cap = Finder.FindOrThrow<CurrencyCapProvider>().GetCap(currencyName);
            if (cap.HasValue)
            {
                var wallet = Finder.FindOrThrow<WalletProvider>().Get(currencyName).GetValue();
                // Example: a wallet of 950, a profit of 100 and a HardLimit of 1000 give 1050, so
                // the dialog opens; a total exactly at the limit passes without a dialog.
                if (wallet + profit > cap.Value.HardLimit)
                {
                    var result = new DialogReturnData();
                    var data = new DataComposition(
                        result,
                        new DialogTitleData((LocalizedString)"currency.overflowConfirm.title"),
                        new DialogMessageData((LocalizedString)"currency.overflowConfirm.message", true),
                        new MessageDialogOpenSoundData(MessageDialog.OpenSounds.Alert),
                        new DialogButtonsData(false, new SimpleDialogButtonModel((LocalizedString)"common.dialog.cancel", SimpleDialogButtonModel.Flavors.Cancel, true), new SimpleDialogButtonModel((LocalizedString)"common.dialog.ok", SimpleDialogButtonModel.Flavors.DEFAULT, true)));
                    {
                        IDialog prefab = Finder.FindOrThrow<CommonDialogs>().MessagePrefab;
                        yield return new ShowDialog(prefab, data);
                    }
                    // Index 0 is the Cancel button, listed first; any other result, OK included,
                    // leaves Denied false.
                    if (result.ClickedButtonIndex == 0)
                    {
                        Denied = true;
                    }
                }
            }
        }
    }
}
