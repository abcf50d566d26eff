/*
 * Holds the web store purchase setup. The constructor builds the product list URL and the base
 * purchase URL from preferences, country and culture, and it records the account ID once.
 * PurchaseCommand appends a product's hash, that account ID and the extra purchase parameters to
 * the base URL. It then returns a command that opens the result in the web purchase dialog.
 */
using cardinal.preferences;
using cardinal.src.dialogs;
using cardinal.src.store.data;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.iap.digitalriver;
using solnerex.iap.store;
using System.Text;

namespace cardinal.src.store.iapstore
{
    class DigitalRiverConfig : IDigitalRiverConfig
    {
        private const string GAME = "cardinal";
        private DigitalRiverPurchaseParameters purchaseParameters = new DigitalRiverPurchaseParameters();
        private string productsURL = null;
        private string basePurchaseURL = null;
        private AccountID accountID = null;

        public DigitalRiverConfig()
        {
            purchaseParameters.Add(new DigitalRiverOfferIDParameter());
            purchaseParameters.Add(new DigitalRiverGameParameter(GAME));
            productsURL = (string)Prefs.DRProductsURL + "&game=" + GAME + "&catalog=" + GAME + "&country=" + IAPProduct.CountryCode + "&locale=" + IAPProduct.CultureInformation.TwoLetterISOLanguageName;

            // Checks for a trailing slash so that exactly one slash separates the base from the
            // culture segment. For example, with culture code en-US, base x gives x/en/ and base
            // x/ gives the same result.
            bool append = Prefs.DRPurchaseURL.Get().Get().EndsWith("/");
            basePurchaseURL = string.Format("{0}{1}{2}/", Prefs.DRPurchaseURL.Get().Get(), append ? string.Empty : "/", IAPProduct.CultureCode.Substring(0, 2));
            // Read once at construction and reused as referenceId in every purchase URL built
            // afterwards.
            accountID = AccountProvider.Find().Account.AccountID;
        }

        public DigitalRiverPurchaseParameters PurchaseParameters
        {
            get { return purchaseParameters; }
        }

        public string ProductsURL
        {
            get { return productsURL; }
        }

        private string getFullPurchaseURL(IAPProduct product)
        {
            StringBuilder sb = new StringBuilder(basePurchaseURL);
            sb.Append("?hash=").Append(product.Hash);
            sb.Append("&referenceId=").Append(accountID);
            // The parameter string is appended directly after referenceId, and no separator is
            // added here.
            sb.Append(purchaseParameters.GetURLParameters(product));
            return sb.ToString();
        }

        public Command PurchaseCommand(IAPProduct product)
        {
            string url = getFullPurchaseURL(product);
            IDialog webDialog = Finder.FindOrThrow<CommonDialogs>().WebPurchaseDialog;
            DataComposition data = new DataComposition(
                new DialogTitleData("store.dialogs.paymentinfo.title"),
                new WebURLData(url),
                new DialogButtonsData(true, new SimpleDialogButtonModel[]{ })
                { AllowModalCancel = false });
            return new ShowDialog(webDialog, data);
        }
    }
}
