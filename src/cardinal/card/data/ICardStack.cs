/*
 * Versioned model of a card stack, giving its item composition and its count.
 */
using cardinal.src.archetypes;
using solnerex.core.data;
using solnerex.core.data.composition;

namespace cardinal.card.data
{
	public interface ICardStack : IVersionedModel
	{
		DataComposition GetItem();

		int GetCount();
	}
}
