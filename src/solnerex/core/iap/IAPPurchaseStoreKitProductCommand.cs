/*
 * Store purchase command whose constructor ignores the transaction and whose execute ends at once,
 * so the transaction state is never changed here.
 */
using System.Collections;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.iap;

namespace solnerex.core.iap
{
	[System.Obsolete("The solnerex.core.iap namespace is deprecated, use the solnerex.iap namespace from the InAppPurchasing project instead" )]
	public class IAPPurchaseStoreKitProductCommand : Command
	{
		public IAPPurchaseStoreKitProductCommand( IAPProductTransactionComponent transaction )
		{ }

		protected sealed override IEnumerator execute()
		{
			yield break;
		}

	}
}
