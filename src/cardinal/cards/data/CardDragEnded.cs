/*
 * Bubbling event that carries the dragged card's composition and the press that ended the drag.
 */
using solnerex.core.data.composition;
using solnerex.core.input;

namespace cardinal.cards.data {
	public class CardDragEnded : BubbleEvent {
		public readonly DataComposition Card;
		public readonly Press Press;

		public CardDragEnded (DataComposition card, Press press) {
			Card = card;
			Press = press;
		}
	}
}
