using UnityEngine;
using solnerex.core;
using solnerex.core.settings.config.definitions;
using cardinal.preferences;

namespace cardinal.src.store.ui
{
	//============================================================================
	public class PurchaseButtonInstantiator : Subscriber
	{
		[SerializeField]
		GameObject prototype;

		HydraProductData product;

		//============================================================================
		protected override void start()
		{
			base.start();
			// The prototype is hidden so only its clones, one per price, are shown.
			prototype.SetActive(false);
		}

		//============================================================================
		protected override void dataChanged()
		{
			// Special-offer data takes precedence; otherwise a HydraProductData is required to be
			// present.
			if(data.Has<cardinal.src.landing.SpecialOfferData>())
				product = data.GetOne<cardinal.src.landing.SpecialOfferData>().Product;
			else
				product = data.GetOne<HydraProductData>();

			// Each call adds another set of buttons and never removes the ones already created, so
			// a second data change produces duplicates.
			for(int i = 0; i < product.Prices.Count; i++)
			{
				var child = Instantiate(prototype, transform);
				child.SetActive(true);
				child.GetComponent<ProductCostRenderer>().Index = i;
				child.GetComponent<DisableButtonIfCantAfford>().Index = i;
				child.GetComponent<IndexedPurchaseButton>().Index = i;
			}

		}

		//============================================================================
		public void SelectIndex(int index)
		{
			if((bool)Prefs.DebugIAP)
				Debug.Log("Selecting price index " + index);

			// The selected price index is stored on the product taken from the most recent data
			// change.
			product.SelectPrice(index);
		}
	}
}
