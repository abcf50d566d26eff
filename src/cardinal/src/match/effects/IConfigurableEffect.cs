/*
 * Match effect that configures itself from a card's data composition.
 */
using solnerex.core.data.composition;

namespace cardinal.src.match.effects
{
	public interface IConfigurableEffect
	{
		void Configure(DataComposition card);
	}
}
