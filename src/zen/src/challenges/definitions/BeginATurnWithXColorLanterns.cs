/*
 * Challenge definition that scores one point when a turn begins with at least a set number of
 * lanterns of one color; Name and Icon build their text from that color and threshold.
 */
using offlineChallenges;
using zen.enums;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class BeginATurnWithXColorLanterns : ChallengeDefinition
	{
		Colors color;
		int atLeast;
		public BeginATurnWithXColorLanterns(int id, int number, int atLeast, Colors color, params string[] tags) : base(id, number)
		{
			this.atLeast = atLeast;
			this.color = color;
			TaggedAs(tags);
		}
		
		protected override int scoreEvent(OfflineChallenges.Event evt)
		{
			var fav = evt as BeginATurnWithLanternsEvent;
			// Any event other than BeginATurnWithLanternsEvent scores 0. For that event type, the
			// count is read from BeginATurnWithLanternsEvent.ColorCount by color, not from the fav
			// instance.
			if (fav != null && BeginATurnWithLanternsEvent.ColorCount[color] >= atLeast) {
				return 1;
			} else {
				return 0;
			}
		}

		public override string Name {
			get {
				return string.Format ("Begin a turn with {0} {1} lanterns.", atLeast, color);
			}
		}

		public override string Icon {
			get {
				return string.Format ("ChallengeIcons/challengeIcon_Lantern{0}", color);
			}
		}
	}
}
