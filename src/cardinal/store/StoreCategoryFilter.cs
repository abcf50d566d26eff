/*
 * Passes only compositions holding product data whose store category contains every bit of
 * Category. The setter throws, so filtering is always on.
 */
using System;
using solnerex.core.data.composition;
using cardinal.filters;

namespace cardinal.store
{
	public class StoreCategoryFilter : IDataCompositionFilter
	{
		public readonly StoreCategory Category;

		public StoreCategoryFilter(StoreCategory category)
		{
			Category = category;
		}

		public bool FilterEnabled
		{
			get { return true; }
			set { throw new InvalidOperationException(); }
		}

		public bool FilterComposition(IDataComposition composition)
		{
			bool passes = true;
			if (FilterEnabled)
			{
				HydraProductData product;
				if (composition.TryGetOne<HydraProductData>(out product))
				{
					// Example: Category 011 and product 001 give 001, which fails; a zero Category
					// passes any product.
					passes = (Category & product.StoreCategory) == Category;
				}
				else
				{
					passes = false;
				}
			}
			return passes;
		}
	}
}
