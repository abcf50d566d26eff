using System;
using solnerex.core.data.composition;

namespace solnerex.core.iap
{
	[Obsolete("The solnerex.core.iap namespace is deprecated, use the solnerex.iap namespace from the InAppPurchasing project instead" )]
	public class IAPProductComponent : DataComponent
	{
		/// <summary>
		/// The store's ID of the product; IAPProducts keys its map by it.
		/// </summary>
		public readonly string ProductID;

		public IAPProductComponent( string productID )
		{
			ProductID = productID;
		}
	}
}
