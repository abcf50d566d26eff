/*
 * Bubbling event for the start of a card drag, carrying the card data and press. The constructor
 * throws ArgumentNullException for a null card or press before assigning either field.
 */
using UnityEngine;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.input;

namespace cardinal.cards.data
{
	public class CardDragStarted: BubbleEvent
	{
		public readonly DataComposition Card;
		public readonly Press Press;
		
		public CardDragStarted (DataComposition card, Press press)
		{
			if (card == null)
			{
				throw new System.ArgumentNullException("Card can't be null.");
			}
			if (press == null)
			{
				throw new System.ArgumentNullException("Press can't be null.");
			}
			
			Card = card;
			Press = press;
		}
	}
}
