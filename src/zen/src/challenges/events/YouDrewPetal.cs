/*
 * Immutable draw report whose three flags the draw challenges combine; for example, lastCard with
 * fromWildflowerDeck true or false selects one of two challenges.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
	public class YouDrewPetal : OfflineChallenges.Event
	{
		public readonly bool fromWildflowerDeck;
		public readonly bool cardIsWildflower;
		public readonly bool lastCard;

		public YouDrewPetal(bool fromWildflowerDeck, bool cardIsWildflower, bool lastCard)
		{
			this.fromWildflowerDeck = fromWildflowerDeck;
			this.cardIsWildflower = cardIsWildflower;
			this.lastCard = lastCard;
		}
	}
}
