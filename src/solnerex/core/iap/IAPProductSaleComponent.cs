/*
 * Data component that holds a product's sale flag and the time the sale ends in milliseconds. Both
 * are set by the constructor and stay publicly writable.
 */
using System;
using solnerex.core.data.composition;

namespace solnerex.core.iap
{
	[Obsolete("The solnerex.core.iap namespace is deprecated, use the solnerex.iap namespace from the InAppPurchasing project instead" )]
	public class IAPProductSaleComponent : DataComponent
	{
		public bool OnSale;
		public long EndOfSaleTimeInMillis;

		public IAPProductSaleComponent( bool onSale, long endOfSale )
		{
			EndOfSaleTimeInMillis = endOfSale;
			OnSale = onSale;
		}

	}
}
