/*
 * Store model with no behaviour: setup, catalog population and purchase each finish at once, no
 * products are added, and the store reports itself unavailable.
 */
using System.Collections;
using solnerex.iap.store;
using solnerex.core.commands;
using solnerex.core;

namespace cardinal.src.store.iapstore
{
	//============================================================================
	public class PlaceholderIAPStoreModel : IAPStoreModel
	{
		//============================================================================
		protected override IEnumerator preInitialize()
		{

			yield break;
		}

		//============================================================================
		protected override IEnumerator populateCatalog()
		{
			yield break;
		}

		//============================================================================
		protected override IEnumerator purchase(IAPProduct product)
		{
			// Ends at once without buying anything or reporting an outcome for the product.
			yield break;
		}

		//============================================================================
		public override bool IsStoreAvailable
		{
			// Constant false, whatever state the rest of the model is in.
			get { return false; }
		}

		//============================================================================
		protected override void uninitialize()
		{
		}
	}
}
