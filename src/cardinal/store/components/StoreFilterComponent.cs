/*
 * Data component holding one composition filter, fixed at construction.
 */
using cardinal.filters;
using solnerex.core.data.composition;

namespace cardinal.store.components
{
	public class StoreFilterComponent : DataComponent
	{
		public readonly IDataCompositionFilter Filter;

		public StoreFilterComponent(IDataCompositionFilter filter)
		{
			Filter = filter;
		}
	}
}
