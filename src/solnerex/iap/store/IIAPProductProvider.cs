using System.Collections.Generic;

namespace solnerex.iap.store
{
	/// <summary>
	/// Hands a store the products it should offer, once the provider's own data is in.
	/// </summary>
	public interface IIAPProductProvider
	{
		bool Initialized { get; }

		IEnumerable<IAPProduct> GetProductsForInitialization(string storeName);
	}
}
