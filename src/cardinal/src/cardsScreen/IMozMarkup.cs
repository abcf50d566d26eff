/*
 * Internal contract exposing a single HangersOnly flag.
 */
using cardinal.src.archetypes;
using solnerex.core.archetypes;
using solnerex.core.data.composition;

namespace cardinal.src.cardsScreen
{
	interface IMozMarkup
	{
		bool HangersOnly{ get; }
	}
}
