/*
 * Challenge met by a tile play that blocks at least a configured number of opponents from gaining
 * a lantern. Each BlockedOpponentLanternRewards event whose Number is at or above that threshold
 * scores 1.
 */
using System.Linq;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class PlayATileInAWayThatPreventsXOpponentsFromGainingALantern : ChallengeDefinition
	{
		private readonly int atLeast;

		public PlayATileInAWayThatPreventsXOpponentsFromGainingALantern(int id, int number, int x, params string[] tags) : base(id, number) {
			this.atLeast = x;
			this.TaggedAs(tags);
		}

		protected override int scoreEvent(OfflineChallenges.Event evt)
		{
			BlockedOpponentLanternRewards x = evt as BlockedOpponentLanternRewards;
			return x != null && x.Number >= atLeast ? 1 : 0;
		}

		public override string Name
		{
			get
			{
				// The noun follows the count: atLeast 1 gives "1 opponent" and 2 gives "2
				// opponents".
				return string.Format("Play a tile in a way that prevents {0} {1} from gaining a lantern.", atLeast, atLeast != 1 ? "opponents" : "opponent");
			}
		}

		public override string Icon
		{
			get
			{
				return string.Format("ChallengeIcons/challengeIcon_LanternsAll_X");
			}
		}
	}
}
