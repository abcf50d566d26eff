/*
 * Decides from one selected price of a product whether the store button can be used, then shows
 * either the availability object or a lock icon with a tooltip. The product is taken from a
 * SpecialOfferData if the data has one, and otherwise from its HydraProductData. Index picks one
 * entry of the product's Prices, and setting Index or any data change reruns the whole check.
 */
namespace cardinal.src.store.ui {

	using solnerex.core;
	using solnerex.core.ui.ugui.button;
	using solnerex.core.ui.ugui.tooltips;
	using hydra.enums;
	using cardinal.src.commerce;
	using cardinal.src.landing;

	using UnityEngine;
	using UnityEngine.UI;

	using System;

	[RequireComponent(typeof(Button))]
	class DisableButtonIfCantAfford
		: Subscriber
	{

		[SerializeField]
		private GameObject storeAvailableObject;

		[SerializeField]
		private GameObject lockIcon;

		#region private members
			private HydraProductData product;
			private int index = -1;
		#endregion


		#region properties
		public int Index {
			get { return this.index; }
			set {
				this.index = value;
				dataChanged();
			}
		}
		#endregion


		protected override void dataChanged() {
			if (this.data == null)
				return;

			if (this.data.Has<SpecialOfferData>())
				this.product = this.data.GetOne<SpecialOfferData>().Product;
			else
				this.product = this.data.GetOne<HydraProductData>();

			var switchboard = Finder.FindOrThrow<solnerex.core.switchboard.FeatureSwitchboard>();
			var cantAfford = false;

			PriceData priceData = null;
			// A negative index or one past the end leaves priceData null; for example, index 2
			// with two prices.
			if (this.index >= 0 && this.product.Prices.Count > this.index) {
				priceData = this.product.Prices[this.index];
			}
			if (priceData == null) {
				// hide the button because something is wrong
				cantAfford = true;
			} else if (priceData.IsRmt) {
				var status = switchboard.GetStatus("realcurrencyfeature");
				// Real-money prices need both the realcurrencyfeature switch open and CanAfford.
				// Virtual prices check only their feature switch here, so their CanAfford affects
				// only interactable below.
				cantAfford = !status.Open || !priceData.CanAfford;
			} else {
				cantAfford = !switchboard.GetStatus("virtualcurrencyfeature").Open;
			}

			var b = GetComponent<Button>();
			// When cantAfford is true the && stops before reading priceData, so a null price is
			// never dereferenced here.
			b.interactable = !cantAfford && priceData.CanAfford;
						
			if (this.storeAvailableObject != null)
				this.storeAvailableObject.SetActive(!cantAfford);
				
			if (this.lockIcon != null) {
				this.lockIcon.SetActive(cantAfford);

				// Null and virtual prices get the bulwarked key, and only a blocked real-money
				// price gets the rmt key. The lock icon must carry a StringTooltipSource.
				if (cantAfford)
					this.lockIcon.GetComponent<StringTooltipSource>().TooltipString = priceData == null || !priceData.IsRmt ? "store.tooltip.bulwarked" : "rmt.disabled.tooltip";
			}
		}
	}

}
