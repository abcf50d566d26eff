/*
 * Runs an in-app purchase as a failable command. It listens for session disconnects, starts the
 * store's purchase command (with a spinner except on the digitalriver store), polls until that
 * command completes, and maps the product status to the ErrorInfo returned by Status. Failed or
 * cancelled purchases show an error dialog unless a disconnect was recorded in the meantime. The
 * predator status gets its own code, and any other status counts as no error. After the listener
 * is removed, a delivered purchase with a non-empty history is sent to AppsFlyer as an af_purchase
 * event, and any exception there is only logged.
 */
using System;
using zen.src.menus;

namespace cardinal.src.store.iapstore
{
	public class ShowSpinnerWhileWaitingForIAPPurchase : solnerex.core.commands.Command, solnerex.core.commands.IFailable
	{
		/// <summary>
		/// Codes written into status; DisconnectedCode is set by the disconnect listener and
		/// suppresses the error dialog.
		/// </summary>
		private const int PurchaseFailureCode = 2110000;
		private const int PurchaseLoginFailureCode = 2110020;
		private const int PurchasePredatorCode = 2110019;
		private const int DisconnectedCode = 2130001;

		private solnerex.core.ErrorInfo status;
		private solnerex.iap.store.IAPStoreModel model;
		private string productID;
		private solnerex.iap.store.IAPProductStatus iapStatus = solnerex.iap.store.IAPProductStatus.DEFAULT;


		public ShowSpinnerWhileWaitingForIAPPurchase (solnerex.iap.store.IAPStoreModel model, string productID)
		{
			this.model = model;
			this.productID = productID;
		}

		public solnerex.iap.store.IAPProductStatus IAPStatus
		{
			get { return this.iapStatus; }
		}

		public solnerex.core.ErrorInfo Status ()
		{
			return this.status;
		}

		bool solnerex.core.commands.IFailable.Completed
		{
			get { return base.Completed; }
		}

		protected override System.Collections.IEnumerator execute ()
		{
			var session = solnerex.core.session.SessionProvider.Find();
			session.AddListener<solnerex.core.session.SessionProvider.Disconnected>(this.onDisconnect);

			var purchaseCommand = model.GetPurchaseCommand(productID);
			// Neither branch waits for the purchase; the polling loop below does the waiting.
			if (model.StoreName.Equals ("digitalriver")) {
				solnerex.core.commands.CommandUtil.Execute (purchaseCommand);
			} else {
				solnerex.core.commands.CommandUtil.Execute (purchaseCommand.WithSpinner ());
			}

			// Not sure why but the spinner command doesn't wait for our async purchase process sometimes.
			while (!purchaseCommand.Completed)
				yield return null;

			var purchasedProduct = purchaseCommand.Product;
			iapStatus = purchasedProduct.Status;
			if (IAPStatus == solnerex.iap.store.IAPProductStatus.FAILED || IAPStatus == solnerex.iap.store.IAPProductStatus.CANCELLED)
			{
				// A disconnect recorded while waiting keeps DisconnectedCode as the status and
				// skips the dialog.
				if (this.status.Code != DisconnectedCode)
				{
					status = (solnerex.core.ErrorInfo)PurchaseFailureCode;
					var message = purchasedProduct.FailReason;
					// A fail reason ending in "-1002" switches to the login failure code, and the
					// dialog then falls back to the generic localized message key.
					if (!string.IsNullOrEmpty(message) && message.EndsWith("-1002"))
					{
						status = (solnerex.core.ErrorInfo)PurchaseLoginFailureCode;
						message = null; // Don't show the user this message since it is not localized
					}
					var error = new cardinal.src.ui.commands.ShowError ("commerce.error.title", message ?? "commerce.error.purchase.unspecific", status);

					// Forwarding each ShowError step means this command finishes only after the
					// error dialog does.
					foreach (var step in error)
						yield return step;
				}
			}
			else if (IAPStatus == solnerex.iap.store.IAPProductStatus.PREDATOR)
			{
				this.status = (solnerex.core.ErrorInfo)PurchasePredatorCode;
			}
			else
			{
				// Any status other than failed, cancelled or predator, including DELIVERED, sets
				// status to NONE, which overwrites a disconnect recorded earlier.
				this.status = solnerex.core.ErrorInfo.NONE;
			}

			// The listener stays attached until here, so a disconnect while the error dialog is
			// showing still overwrites status.
			session.RemoveListener<solnerex.core.session.SessionProvider.Disconnected>(this.onDisconnect);

			// --- Track af_purchase event
			if (IAPStatus == solnerex.iap.store.IAPProductStatus.DELIVERED && model.History.Count > 0)
			{
				try
				{
					var eventValues = new System.Collections.Generic.Dictionary<string, string>();

					// Reading .Value on the nullable product type throws when no type is set; that
					// exception and any other here are caught below and only logged.
					var archetype = solnerex.core.Finder.FindOrThrow<solnerex.core.archetypes.Archetypes>().All[purchasedProduct.ArchetypeID];
					string af_content_type = "Packs";
					// Tournament entry products are reported as ArenaTickets, and all other
					// products as Packs.
					if (archetype.GetAttribute<hydra.enums.ProductTypes?>(hydra.attributes.HydraAttributes.ProductType).Value == hydra.enums.ProductTypes.TournamentEntry)
					{
						af_content_type = "ArenaTickets";
					}

					eventValues.Add("af_currency",     solnerex.iap.store.IAPProduct.CurrencyCode);
					eventValues.Add("af_revenue",      purchasedProduct.Price.ToString());
					eventValues.Add("af_quantity",     "1");
					eventValues.Add("af_content_type", af_content_type);
					eventValues.Add("af_content_id",   purchasedProduct.ProductID.ToString());
					eventValues.Add("af_receipt_id",   purchasedProduct.Receipt.TransactionID);
					eventValues.Add("af_description",  purchasedProduct.Label);
					solnerex.core.appsflyer.AppsFlyer.trackRichEvent("af_purchase", eventValues);
				}
				catch (Exception ex)
				{
					UnityEngine.Debug.LogException(ex);
				}
			}
		}

		private void onDisconnect (solnerex.core.session.SessionProvider.Disconnected evt)
		{
			// Only records the code; the command keeps polling and acts on it after the purchase
			// completes.
			this.status = (solnerex.core.ErrorInfo)DisconnectedCode;
		}
	}
}
