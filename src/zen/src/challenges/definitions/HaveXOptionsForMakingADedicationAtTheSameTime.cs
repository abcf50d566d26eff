/*
 * Challenge met when a DedicationOptionsEvent offers at least a configured number of dedication
 * types at once. Each qualifying event scores 1, and the constructor also attaches any tags passed
 * in.
 */
using System;
using System.Linq;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class HaveXOptionsForMakingADedicationAtTheSameTime : ChallengeDefinition
	{
		private readonly int atLeast;

		public HaveXOptionsForMakingADedicationAtTheSameTime(int id, int number, int atLeast, params string[] tags) : base(id, number)
		{
			this.atLeast = atLeast;
			this.TaggedAs(tags);
		}

		protected override int scoreEvent(OfflineChallenges.Event evt)
		{
			DedicationOptionsEvent x = evt as DedicationOptionsEvent;
			// The check is inclusive: with atLeast 2, an Offers array of length 2 scores 1 and one
			// of length 1 scores 0.
			return x != null && x.Offers.Count() >= atLeast ? 1 : 0;
		}

		public override string Name
		{
			get
			{
				return string.Format("Have {0} options for making a dedication at the same time.", atLeast);
			}
		}

		public override string Icon
		{
			get
			{
				return string.Format("ChallengeIcons/challengeIcon_DedicationGroup", atLeast);
			}
		}
	}
}
