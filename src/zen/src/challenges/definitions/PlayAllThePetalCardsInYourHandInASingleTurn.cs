/*
 * Scores one point when a RedrawStarted event reports zero petals left in hand, and zero for any
 * other event or count.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class PlayAllThePetalCardsInYourHandInASingleTurn : ChallengeDefinition
	{
		public PlayAllThePetalCardsInYourHandInASingleTurn (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			RedrawStarted redrawEvt = evt as RedrawStarted;
			// Only the count at redraw is read; 1 petal left scores 0.
			if (redrawEvt != null && redrawEvt.petalsLeftInHand == 0) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.PlayAllThePetalCardsInYourHandInASingleTurn";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengePlay4Mixed";
			}
		}
	}
}
