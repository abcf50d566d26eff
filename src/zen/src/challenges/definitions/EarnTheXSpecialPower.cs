/*
 * Scores one point each time a SpecialPowerEarned event carries the configured power type, and
 * zero otherwise.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.enums;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class EarnTheXSpecialPower : ChallengeDefinition
	{
        /// <summary>
        /// Compared by value against each event's type.
        /// </summary>
        private SpecialPowerTypes type;

		public EarnTheXSpecialPower (int id, SpecialPowerTypes type, int amount) : base(id, amount)
		{
            this.type = type;
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			SpecialPowerEarned powerEvt = evt as SpecialPowerEarned;
			if (powerEvt != null && powerEvt.type == type) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				// Concatenation appends the enum member's name, so Name and Icon differ for each
				// configured type.
				return "challenge.EarnTheXSpecialPower."+type;
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeSpecial"+type;
			}
		}
    }
}
