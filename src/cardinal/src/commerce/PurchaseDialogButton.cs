/*
 * A dialog button that is enabled only while the wallet holds at least the cost. The flag is
 * recomputed every time Enabled or Version is read, so callers that poll see wallet changes
 * without any notification. Setting Enabled throws.
 */
using cardinal.src.commerce.commands;
using cardinal.src.dialogs;
using solnerex.core.commerce;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.util;

namespace cardinal.src.commerce
{
	public class PurchaseDialogButton : SimpleDialogButtonModel
	{
		private readonly int cost;
		private readonly ICurrencyWallet budget;

		public PurchaseDialogButton(ICurrencyWallet budget, int cost, LocalizedString label = null, Flavors flavorOverride = Flavors.Faustian)
			: base(label, flavorOverride, false)
		{
			this.budget = budget;
			this.cost = cost;
		}

		public override bool Enabled
		{
			get
			{
				updateEnabled();
				return base.Enabled;
			}
			set { throw new System.NotSupportedException(); }
		}

		private void updateEnabled()
		{
			// Example: with a cost of 100, a balance of 99 disables the button and a balance of
			// 100 enables it.
			base.Enabled = budget.GetValue() >= cost;
		}

		public override ulong Version
		{
			get
			{
				updateEnabled();
				return base.Version;
			}
		}
	}
}
