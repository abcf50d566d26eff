/*
 * Data component with no fields, only a parameterless constructor.
 */
using solnerex.core.data.composition;

namespace solnerex.core.iap
{
	public class IAPStoreKitProductComponent : DataComponent
	{
		public IAPStoreKitProductComponent() {}
	}
}
