/*
 * Holds a bundle quantity, given directly or read from a nullable int attribute that falls back to
 * 1 when it has no value.
 */
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;

namespace cardinal.src.data
{
	public class ProductBundleData : DataComponent
	{
		public readonly int Quantity;

		public ProductBundleData(int manualValue) { Quantity = manualValue; }

		public ProductBundleData(ReadOnlyAttribute<int?> attr)
		{
			int? quantity = attr.Value;
			Quantity = quantity != null ? quantity.Value : 1;
		}
	}
}
