using System.Collections;
using solnerex.iap.store;

namespace solnerex.iap.google
{
	/// <summary>
	/// Stands in for the Google Play billing service, which is not part of this program: the store
	/// is there, but every purchase comes back unpaid.
	/// </summary>
	public class GooglePlayIAPStoreModel : IAPStoreModel
	{
		public string Key;
		public bool BlockForOutstandingTransactions;

		public override string StoreName
		{
			get { return Constants.StoreNames.GooglePlay; }
		}

		public override bool IsStoreAvailable
		{
			get { return true; }
		}

		protected override IEnumerator preInitialize()
		{
			yield break;
		}

		protected override IEnumerator populateCatalog()
		{
			foreach (var product in Catalog.Values)
				product.Purchaseable = true;
			yield break;
		}

		protected override IEnumerator purchase(IAPProduct product)
		{
			yield return null;
			product.Status = IAPProductStatus.FAILED;
			product.FailReason = "billing.unpaid";
		}

		protected override void uninitialize()
		{
		}
	}
}
