/*
 * Filter that, when enabled, passes only compositions whose card set equals the given set; it
 * starts disabled.
 */
using solnerex.core.data.composition;

namespace cardinal.filters
{
	public class SetFilter : IDataCompositionFilter
	{
		public readonly int Set;

		public SetFilter(int set)
		{
			Set = set;
			FilterEnabled = false;
		}

		public bool FilterEnabled { get; set; }

		public bool FilterComposition(IDataComposition composition)
		{
			bool returnVal = true;
			HydraCardSetData data;
			if (FilterEnabled && composition.TryGetOne(out data))
			{
				// Compositions without set data still pass, and a null CardSet never matches: with
				// Set 3, CardSet 3 passes and null fails.
				returnVal = data.CardSet == Set && data.CardSet.HasValue;
			}
			return returnVal;
		}
	}
}
