/*
 * Tip resolver holding settable TipData and reporting through Met whether its condition holds.
 */
using solnerex.core.tips.data;

namespace solnerex.core.tips.resolvers {
	public interface ITipResolver
	{
		TipData Data { get; set; }
		bool Met ();
	}
}
