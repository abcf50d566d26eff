/*
 * Shows a product's real-money and gold prices in two PriceDataRenderers. Each missing price is
 * hidden, and the or separator shows only when both prices are present.
 */
using cardinal.src.commerce;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.store.components
{
	public class GridItemPriceRender : Subscriber<HydraProductData>
	{
		[SerializeField]
		private PriceDataRenderer rmtPrice = null;

		[SerializeField]
		private PriceDataRenderer goldPrice = null;

		[SerializeField]
		private GameObject or = null;

		private void Awake()
		{
			setPrice(rmtPrice, null);
			setPrice(goldPrice, null);
			or.SetActive(false);
		}

		private void setPrice(PriceDataRenderer render, PriceData model)
		{
			render.gameObject.SetActive(model != null);
			render.Model = model;
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			setPrice(rmtPrice, model.GetRMTPrice());
			setPrice(goldPrice, model.GetVirtualPrice(CurrencyNames.Gold));
			// activeSelf reflects exactly what setPrice just set, even when a parent is inactive.
			// Example: an RMT price with no gold price hides or.
			or.SetActive(rmtPrice.gameObject.activeSelf && goldPrice.gameObject.activeSelf);
		}
	}
}
