/*
 * Scores one point for a YouDrewPetal event that is both the last card and from the wildflower
 * deck; every other event scores zero.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class DrawTheLastWildflowerCard : ChallengeDefinition
	{
		public DrawTheLastWildflowerCard (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			YouDrewPetal drewEvt = evt as YouDrewPetal;
			// Whether the drawn card is itself a wildflower is not checked.
			if (drewEvt != null && drewEvt.lastCard && drewEvt.fromWildflowerDeck) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.DrawTheLastWildflowerCard";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeWildflowerDrawLast";
			}
		}
	}
}
