/*
 * Models one campaign choice: its action text plus the rewards it grants, kept in a read-only
 * versioned list.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.products;

namespace cardinal.src.rewards.data
{
	public class CampaignChoiceComponent : DataComponent
	{
		public readonly LocalizableText Action;

		public readonly ReadOnlyVersionedList<RewardDefinition> GrantedRewards;

		public bool IsCurrency { get; private set; }

		public CampaignChoiceComponent(LocalizableText action, IList<RewardDefinition> rewards)
		{
			Action = action;
			GrantedRewards = new ReadOnlyVersionedList<RewardDefinition>(rewards);
			// Computed once here, this is true if any reward's type name contains "HydraCurrency".
			// Rewards with a null type name count as non-currency rather than throwing.
			IsCurrency = GrantedRewards.Any(x => x.RewardType != null && x.RewardType.Contains("HydraCurrency"));
		}

		public string ActionText { get { return Action.DisplayText; } }
	}
}
