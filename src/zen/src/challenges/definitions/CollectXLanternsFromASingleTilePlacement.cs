/*
 * Challenge definition that scores one point when the lanterns from one tile placement total at
 * least a threshold; the icon path is chosen by that threshold.
 */
using offlineChallenges;
using UnityEngine;
using zen.src.challenges;

namespace zen.src.challenges.definitions
{
	public class CollectXLanternsFromASingleTilePlacement : ChallengeDefinition
	{
		int atLeast;
		public CollectXLanternsFromASingleTilePlacement(int id, int number, int atLeast, params string[] tags) : base(id, number)
		{
			this.atLeast = atLeast;
			TaggedAs (tags);
		}

		protected override int scoreEvent(OfflineChallenges.Event evt)
		{
			var fav = evt as ReceiveLanternsEvent;

			// Sum() totals the lanterns in the event. With atLeast 4, a receipt summing 4 scores 1
			// and one summing 3 scores 0.
			if (fav != null && fav.Sum() >= atLeast) {
				return 1;
			} else {
				return 0;
			}
		}

		public override string Name {
			get {
				return string.Format ("Collect {0} lanterns from a single tile placement", atLeast);
			}
		}

		public override string Icon {
			get {
				// With atLeast 5 this gives ChallengeIcons/challengeIcon_LanternsAll_5.
				return string.Format ("ChallengeIcons/challengeIcon_LanternsAll_{0}", atLeast);
			}
		}
	}
}
