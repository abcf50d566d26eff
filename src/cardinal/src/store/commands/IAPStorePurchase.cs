/*
 * Command that buys one product from a given IAP store: it resolves the product's store ID, runs
 * the spinner-wrapped purchase step by step, and keeps that step's error status for callers of
 * Status().
 */
using System;
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.iap.store;
using cardinal.src.store.iapstore;

namespace cardinal.src.store.commands
{
	//----------------------------------------------------------------------------	
	public class IAPStorePurchase : solnerex.core.commands.Command, solnerex.core.commands.IFailable
	{
		//----------------------------------------------------------------------------
		readonly IAPStoreModel store;
		readonly HydraProductData product;
		/// <summary>
		/// Holds its default value until execute reaches its last line, so read it only after the
		/// command completes.
		/// </summary>
		ErrorInfo status;

		//============================================================================
		public IAPStorePurchase(IAPStoreModel store, HydraProductData product)
		{
			this.store = store;
			this.product = product;
		}

		//============================================================================
		public ErrorInfo Status()										{ return status; }

		//============================================================================
		protected override IEnumerator execute()
		{
			string productID;
			// A product with no ID for this store throws instead of recording a failed status.
			if(!product.TryGetProductID(out productID))
				throw new InvalidOperationException(string.Format("No IAP ProductID for {0} in {1}", product.GetOne<solnerex.core.data.composition.NameLookup>().Name, store.StoreName));

			var ws = new ShowSpinnerWhileWaitingForIAPPurchase(store, productID);
			// Each step is yielded upward so the command's runner advances the purchase over
			// several frames.
			foreach(var step in ws)
				yield return step;
			// Copied only after the purchase coroutine has finished.
			status = ws.Status();
		}

		//============================================================================
		bool solnerex.core.commands.IFailable.Completed { get { return base.Completed; } }

	}
}
