/*
 * Abstract versioned data component exposing a stack's item composition and its count.
 */
namespace cardinal.card.data
{
	using cardinal.card.data;
	using solnerex.core.data.composition;
	using UnityEngine;

	public abstract class CardStack : VersionedDataComponent, ICardStack, IVersionedModel
	{
		public abstract DataComposition GetItem();

		public abstract int GetCount();
	}
}
