using System;
using UnityEngine;

namespace solnerex.core.iap
{
	/// <summary>
	/// Told when a purchase transaction ends, however it ended; the transaction is then no longer
	/// pending on the products provider.
	/// </summary>
	[Obsolete("The solnerex.core.iap namespace is deprecated, use the solnerex.iap namespace from the InAppPurchasing project instead" )]
	public class IAPManager : MonoBehaviour, IGameManager
	{
		public void PurchaseTransactionCompleted( IAPProductTransactionComponent transaction )
		{
			IAPProducts products;
			if( solnerex.core.data.providers.DataProvider.Get( out products ) )
			{
				products.pendingTransactions.Remove( transaction );
			}
		}
	}
}
