/*
 * Command that shows the multi-pack purchase dialog for one product and records how many packs the
 * player chose. execute passes the dialog a result object and a quantity component, built from the
 * gold wallet and the product, inside one data composition. It reads both objects back after the
 * dialog finishes.
 */
using cardinal.src.commerce;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.commerce;
using solnerex.core.data.composition;
using System.Collections;

namespace cardinal.src.packsStore
{
    public class ShowMultipackPurchaseDialog : Command
    {
        public int QuantityToPurchase { get; private set; }
        private HydraProductData product;

        public ShowMultipackPurchaseDialog(HydraProductData product)
        {
            this.product = product;
        }

        protected override IEnumerator execute()
        {
            var result = new DialogReturnData();
            var quantity = new MultiPackPurchaseCountComponent(Finder.FindOrThrow<WalletProvider>().Get(hydra.enums.CurrencyNames.Gold), product);

            var data = new DataComposition(result, quantity);

            IDialog prefab = Finder.FindOrThrow<CommonDialogs>().MultiPackPurchase;
            // Yields each step of the dialog, so the command finishes only when the dialog does.
            foreach (var step in new ShowDialog(prefab, data))
            {
                yield return step;
            }

            // Button index 0 confirms the purchase. Any other index sets the quantity to 0.
            if (result.ClickedButtonIndex == 0)
            {
                QuantityToPurchase = quantity.Count;
            }
            else
            {
                QuantityToPurchase = 0;
            }
        }
    }
}
