/*
 * Scores one point for each YouPlayedPetal event whose numberOfGuardians field is zero, and zero
 * for other plays and events. Name and Icon return fixed strings.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class PlayWildflowerCards : ChallengeDefinition
	{
		public PlayWildflowerCards (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			YouPlayedPetal playedEvt = evt as YouPlayedPetal;
			// numberOfPetals and firstOnFlower are not read here.
			if (playedEvt != null && playedEvt.numberOfGuardians == 0) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.PlayWildflowerCards";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeWildflowerCollage";
			}
		}
	}
}
