/*
 * A tip resolver holds its TipData and reports through Met whether the tip applies.
 */
using solnerex.core.tips.data;

namespace solnerex.core.tips.resolvers
{
	public interface ITipResolver
	{
		TipData Data { get; set; }

		bool Met();
	}
}
