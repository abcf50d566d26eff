/*
 * Bubbling event carrying the clicked card's data and the press behind it, stored exactly as
 * given.
 */
using UnityEngine;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.input;

namespace cardinal.cards.data
{
	public class CardClicked : BubbleEvent
	{
		public readonly DataComposition Card;
		public readonly Press Press;

		public CardClicked (DataComposition card, Press press)
		{
			Card = card;
			Press = press;
		}
	}
}
