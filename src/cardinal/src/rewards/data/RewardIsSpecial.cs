/*
 * A data component flagging whether a reward is special. The flag is fixed at construction and
 * appended to the base text in ToString.
 */
namespace cardinal.src.rewards.data {
	using solnerex.core.data.composition;

	class RewardIsSpecial : DataComponent {
		public RewardIsSpecial(bool isSpecial) {
			IsSpecial = isSpecial;
		}

		public bool IsSpecial {
			get; private set;
		}

		public override string ToString() {
			return string.Format("{0} {1}", base.ToString(), IsSpecial);
		}
	}
}
