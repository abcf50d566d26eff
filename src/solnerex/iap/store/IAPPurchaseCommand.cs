using System.Collections;
using solnerex.core.commands;

namespace solnerex.iap.store
{
	/// <summary>
	/// Buys one catalog product through its store; Product holds how the purchase ended.
	/// </summary>
	public class IAPPurchaseCommand : Command
	{
		readonly IAPStoreModel store;

		public IAPPurchaseCommand(IAPStoreModel store, IAPProduct product)
		{
			this.store = store;
			Product = product;
		}

		public IAPProduct Product { get; private set; }

		protected override IEnumerator execute()
		{
			return store.Purchase(Product);
		}
	}
}
