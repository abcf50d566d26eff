using System;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using hydra.attributes;

namespace cardinal.data
{
	/// <summary>
	/// A product's place in the store's lists, from its sort order attribute; a product without one
	/// sorts last.
	/// </summary>
	public class SortOrderData : DataComponent, IComparable<SortOrderData>
	{
		public readonly int? SortOrder;

		public SortOrderData(MutableAttributes attributes)
		{
			SortOrder = attributes.GetAttribute<int?>(HydraAttributes.ProductSortOrder).Value;
		}

		public int CompareTo(SortOrderData other)
		{
			int mine = SortOrder ?? int.MaxValue;
			int theirs = other == null ? int.MaxValue : other.SortOrder ?? int.MaxValue;
			return mine.CompareTo(theirs);
		}
	}
}
