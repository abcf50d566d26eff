/*
 * Data component that tracks one attempt to buy a product. It holds the product, a state that
 * starts at InProcess because that is the enum's zero value, and an invoice ID and error text that
 * other code fills in.
 */
using System;
using solnerex.core.data.composition;
using solnerex.iap;

namespace solnerex.core.iap
{
	[Obsolete("The solnerex.core.iap namespace is deprecated, use the solnerex.iap namespace from the InAppPurchasing project instead" )]
	public class IAPProductTransactionComponent : DataComponent
	{
		/// <summary>
		/// The inline notes say which states come from the store and which from the server;
		/// InProcess and UnknownError carry no such note.
		/// </summary>
		public enum IAPTransactionState
		{
			InProcess = 0,
			PurchasedSuccessfully,     // from store
			PurchaseFailed,            // from store
			FulfilledSuccessfully,     // from server
			PurchaseCancelled,         // from store
			AlreadyFulfilled,          // from server
			ReceiptInvalid,            // from server
			UnknownError,
		}

		public IAPProductComponent ProductToPurchase;
		public IAPTransactionState TransactionState;
		public string InvoiceID = "0000";
		public string Error = null;

		public IAPProductTransactionComponent( IAPProductComponent productToPurchase )
		{
			ProductToPurchase = productToPurchase;
		}

	}
}
