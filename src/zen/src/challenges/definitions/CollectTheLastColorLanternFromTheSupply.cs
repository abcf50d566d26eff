/*
 * Challenge met by taking the final lantern of a given color from the supply. Each
 * LastBankLanternTaken event whose Color matches scores 1, and any other event scores 0; the name
 * and icon embed the color's enum name.
 */
using System.Linq;
using offlineChallenges;
using zen.enums;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class CollectTheLastColorLanternFromTheSupply : ChallengeDefinition
	{
		private readonly Colors color;

		public CollectTheLastColorLanternFromTheSupply(int id, int number, Colors color) : base(id, number) => this.color = color;

		protected override int scoreEvent(OfflineChallenges.Event evt) {
			LastBankLanternTaken x = evt as LastBankLanternTaken;
			return x != null && x.Color == color ? 1 : 0;
		}

		public override string Name {
			get {
				return string.Format("Collect the last {0} lantern from the supply.", this.color);
			}
		}

		public override string Icon {
			get {
				return string.Format("ChallengeIcons/challengeIcon_Lantern{0}", this.color);
			}
		}
	}
}
