/*
 * Challenge that counts lanterns of one configured color. Each ReceiveLanternsEvent scores the
 * amount of that color held in the static ReceiveLanternsEvent.LanternsRecieved table. The name
 * and icon path are built from the color, with Rainbow shown as "Wild".
 */
using offlineChallenges;
using zen.enums;
using zen.src.challenges.events;
using zen.src.challenges.definitions;

namespace zen.src.challenges.definitions
{
	public class CollectColorLanterns : ChallengeDefinition
	{
		private readonly Colors color;

		public CollectColorLanterns(int id, int number, Colors color, params string[] tags) : base(id, number) {
			this.color = color;
			this.TaggedAs(tags);
		}

		protected override int scoreEvent(OfflineChallenges.Event evt)
		{
			ReceiveLanternsEvent x = evt as ReceiveLanternsEvent;
			// Scores 0 for other event types or when the color has no entry; a table holding 2 for
			// this color scores 2.
			return x != null && ReceiveLanternsEvent.LanternsRecieved.ContainsKey(color) ? ReceiveLanternsEvent.LanternsRecieved[color] : 0;
		}

		public override string Name
		{
			get
			{
				return string.Format("Collect {0} lanterns.", color == Colors.Rainbow ? "Wild" : color.ToString());
			}
		}

		public override string Icon
		{
			get
			{
				return string.Format("ChallengeIcons/challengeIcon_Lantern{0}", color == Colors.Rainbow ? "Wild" : color.ToString());
			}
		}
	}
}
