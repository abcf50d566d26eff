/*
 * Writes the display price of one of a product's prices into whichever text component sits on the
 * same object, and shows the icon for that price's currency. The product lookup matches the store
 * button: the SpecialOfferData's product if present, or else the HydraProductData. Setting Index
 * or a data change reruns the lookup, so the shown price follows the chosen index.
 */
namespace cardinal.src.store.ui {
	using hydra.enums;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Serialization;
	using cardinal.src.landing;
	using cardinal.src.commerce;
	using solnerex.core;
	using solnerex.core.switchboard;
	using solnerex.core.ui.ugui.button;
	using solnerex.core.ui.ugui.tooltips;


	class ProductCostRenderer
		: Subscriber
	{
		[SerializeField][FormerlySerializedAs("softCurrencyIcon")]
		private GameObject goldCurrencyIcon;

		[SerializeField]
		private GameObject ticketCurrencyIcon;

		[SerializeField]
		private GameObject gemCurrencyIcon;

		#region private members
			private HydraProductData product;
			private PriceData priceData;
			/// <summary>
			/// -1 means no price is chosen. Until Index is set in range, priceData stays null and
			/// the text is empty.
			/// </summary>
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

			// Only an in-range index replaces priceData. Otherwise the value from the last
			// in-range lookup is kept.
			if (this.index >= 0 && this.product.Prices.Count > this.index) {
				this.priceData = this.product.Prices[this.index];
			}

			this.setText(this.getPriceString());
			if (this.priceData != null) {
				// Each icon is active only for its own currency, so at most one is shown.
				// Unassigned icons are skipped.
				if (this.goldCurrencyIcon != null)
					this.goldCurrencyIcon.SetActive(this.priceData.Currency == CurrencyNames.Gold);
				if (this.ticketCurrencyIcon != null)
					this.ticketCurrencyIcon.SetActive(this.priceData.Currency == CurrencyNames.Tickets);
				if (this.gemCurrencyIcon != null)
					this.gemCurrencyIcon.SetActive(this.priceData.Currency == CurrencyNames.SoulGems);
			}
		}

		/// <summary>
		/// Tries ButtonTextExposer first, then a uGUI Text, then ButtonSkinText, and writes to the
		/// first one found. If none exists, the text goes nowhere.
		/// </summary>
		private void setText(string text) {
			var buttonComponent = GetComponent<ButtonTextExposer>();
			if (buttonComponent != null)
				buttonComponent.Text = text;
			else {
				var textComponent = GetComponent<Text>();
				if (textComponent != null)
					textComponent.text = text;
				else {
					var skinText = GetComponent<ButtonSkinText>();
					if (skinText != null)
						skinText.Text = text;
				}
			}
		}

		/// <summary>
		/// Returns an empty string while no price has been picked, so the label shows nothing
		/// instead of a placeholder.
		/// </summary>
		private string getPriceString() {
			var price = string.Empty;
			if (this.priceData != null)
				price = this.priceData.DisplayPrice;
			return price;
		}
	}


}
