/*
 * Challenge definition that scores one point when a single favor-token receipt reaches a set size,
 * and names itself after that size.
 */
using offlineChallenges;

namespace zen.src.challenges.definitions
{
	public class CollectXFavorTokensFromASingleTilePlacement : ChallengeDefinition
	{
		int tokenCount;
		public CollectXFavorTokensFromASingleTilePlacement(int id, int number, int x, params string[] tags) : base(id, number)
		{
			tokenCount = x;
			TaggedAs (tags);
		}

		protected override int scoreEvent(OfflineChallenges.Event evt)
		{
			var fav = evt as ReceiveFavorTokensEvent;
			// The threshold is inclusive: with tokenCount 3, an event with Number 3 or more scores
			// 1. Any other event type scores 0.
			if (fav != null && fav.Number >= tokenCount) {
				return 1;
			} else {
				return 0;
			}
		}

		public override string Name {
			get {
				return string.Format ("Collect {0} favor tokens from a single tile placement", tokenCount);
			}
		}

		public override string Icon {
			get {
				return string.Format ("ChallengeIcons/challengeIcon_FavorTokens", tokenCount);
			}
		}
	}
}
