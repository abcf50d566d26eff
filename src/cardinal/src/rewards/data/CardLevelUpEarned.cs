/*
 * A data component carrying an earned card progression offer. It also carries a flag passed to
 * ShowCardProgressionOffer as its testing argument, which defaults to false.
 */
namespace cardinal.src.rewards.data {
	using cardProgression;
	using solnerex.core.data.composition;
	using src.dialogs;
	using ui;

	public class CardLevelUpEarned : DataComponent {
		
		public readonly SerializableCardProgressionOffer Offer;
		public bool IsInTesting;

		public CardLevelUpEarned(SerializableCardProgressionOffer offer, bool isInTesting = false) {
			Offer = offer;
			IsInTesting = isInTesting;
		}
	}
}
