/*
 * Holds the product chosen for purchase and whether it is paid in hard currency. SetNewPurchase
 * sets both together; outside the class they are read-only.
 */
using solnerex.core.archetypes;
using solnerex.core.data.composition;

namespace cardinal.src.store.data
{
	public class PurchaseDialogData : DataComponent
	{
		public PurchaseDialogData()
		{
		}

		public ArchetypeID ProductToPurchase { get; private set; }

		public bool UsingHardCurrency { get; private set; }

		public void SetNewPurchase(ArchetypeID product, bool hardCurrency)
		{
			ProductToPurchase = product;
			UsingHardCurrency = hardCurrency;
		}
	}
}
