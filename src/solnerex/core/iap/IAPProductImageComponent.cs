/*
 * Data component that holds one image path for a product, set once in the constructor and
 * read-only afterwards.
 */
using System;
using solnerex.core.data.composition;

namespace solnerex.core.iap
{
	[Obsolete("The solnerex.core.iap namespace is deprecated, use the solnerex.iap namespace from the InAppPurchasing project instead" )]
	public class IAPProductImageComponent : DataComponent
	{

		public readonly string ImagePath;

		public IAPProductImageComponent(string imagePath)
		{
			ImagePath = imagePath;
		}

	}
}
