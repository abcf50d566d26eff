/*
 * Walks every reward in every batch of a rewards model and, for each reward carrying a promo code,
 * runs ShowPromoCode for its type, one after another in order.
 */
using System.Collections;
using cardinal.src.rewards.data;
using cardinal.src.rewards.rendering;
using solnerex.core.commands;
namespace cardinal.src.crossMarketing.commands{
	public class ShowRewardPromoCodesIfNeeded : Command {
		private readonly RewardsModel model;

		public ShowRewardPromoCodesIfNeeded(RewardsModel model) : base() {
			this.model = model;
		}

		protected override IEnumerator execute() {
			foreach(RewardBatch batch in model.Batches) {
				foreach(RewardComponent chest in batch.Rewards) {
					RewardPromoCode code;
					if(chest.TryGetOne(out code)) {
						yield return new ShowPromoCode(code.CodeType);
					}
				}
			}
		}
	}
}
