/*
 * Sells the products listed in AvailableStoryProducts through the story purchase dialog, and after
 * a successful purchase hands the product to Stories.CompleteStoryPurchase.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.commerce;
using cardinal.src.stories;
using cardinal.src.ui;
using cardinal.store.ui;
using solnerex.core.commands;
using cardinal.src.store.data;

namespace cardinal.src.store.ui
{
	public class StoriesTileButton : StoriesPurchaseDialog
	{
	    public StoriesTileButton ()
		{
		}

		public override IEnumerable<HydraProductData> Products
		{
			get { return products.AvailableStoryProducts; }
		}

		protected override IEnumerator onPurchaseSuccess (HydraProductData product)
		{
			yield return base.onPurchaseSuccess (product);
			// Runs after the base handler, so lastPurchaseSucceeded, the purchase preference and
			// the stinger are all dealt with before the story purchase is completed.
			yield return Stories.Find ().CompleteStoryPurchase (product);
		}
	}
}
