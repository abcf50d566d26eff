/*
 * Data component with no fields of its own beyond DataComponent.
 */
using solnerex.core.data.composition;

namespace solnerex.core.iap
{
	public class IAPStoreKitTransactionComponent : DataComponent
	{
		public IAPStoreKitTransactionComponent() {}
	}
}
