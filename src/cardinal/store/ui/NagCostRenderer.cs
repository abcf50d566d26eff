/*
 * Shows the DisplayPrice of the product's first price on the ButtonSkinText, or empty text when
 * Prices is null or empty.
 */
using solnerex.core.ui.ugui.button;
using UnityEngine;

namespace cardinal.store.ui
{
	[RequireComponent(typeof(ButtonSkinText))]
	public class NagCostRenderer : Subscriber<HydraProductData>
	{
		private ButtonSkinText text;

		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out text);
			text.Text = string.Empty;
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			if (model.Prices == null || model.Prices.Count == 0)
			{
				text.Text = string.Empty;
			}
			else
			{
				// When several prices exist, only index 0 is shown.
				text.Text = model.Prices[0].DisplayPrice;
			}
		}
	}
}
