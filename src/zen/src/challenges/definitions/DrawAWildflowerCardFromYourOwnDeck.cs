/*
 * Scores one point for each YouDrewPetal event where the drawn card is a wildflower that did not
 * come from the wildflower deck; anything else scores zero.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class DrawAWildflowerCardFromYourOwnDeck : ChallengeDefinition
	{
		public DrawAWildflowerCardFromYourOwnDeck (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			YouDrewPetal drewEvt = evt as YouDrewPetal;
			// Drawing a wildflower from the wildflower deck itself does not count.
			if (drewEvt != null && drewEvt.cardIsWildflower && !drewEvt.fromWildflowerDeck) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.DrawAWildflowerCardFromYourOwnDeck";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeWildflowerDraw";
			}
		}
	}
}
