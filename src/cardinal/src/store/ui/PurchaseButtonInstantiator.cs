/*
 * Builds one purchase button per price of the current product by cloning a hidden prototype, and
 * passes a clicked button's price index on to the product. The product comes from SpecialOfferData
 * when the data has one, otherwise straight from HydraProductData. Each clone's cost renderer,
 * affordability check and purchase button get the same index, and IndexedPurchaseButton calls
 * SelectIndex with it.
 */
using System.Collections.Generic;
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

		List<GameObject> clones = new List<GameObject>();

		//============================================================================
		protected override void start()
		{
			base.start();
			// The prototype stays inactive so it never shows as a button itself; each clone is
			// activated on its own.
			prototype.SetActive(false);
		}

		//============================================================================
		protected override void dataChanged()
		{
			if(data.Has<cardinal.src.landing.SpecialOfferData>())
				product = data.GetOne<cardinal.src.landing.SpecialOfferData>().Product;
			else
				product = data.GetOne<HydraProductData>();

			// Each call removes the buttons created by the previous call before adding a new set.
			foreach(var old in clones)
				Destroy(old);
			clones.Clear();
			// For example, a product with three prices yields clones with indices 0, 1 and 2.
			for(int i = 0; i < product.Prices.Count; i++)
			{
				var child = Instantiate(prototype, transform);
				clones.Add(child);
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

			// Uses the product from the latest dataChanged, so a call before any data arrives has
			// no product to select on.
			product.SelectPrice(index);
		}
	}
}
