/*
 * Renders a campaign choice. A text subscriber writes the action text into a required UI Text, and
 * the view builds a reward preview from the choice's rewards when its model is set.
 */
using cardinal.src.rewards.data;
using solnerex.core.commands;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
	[RequireComponent(typeof(UnityEngine.UI.Text))]
	public class CampaignChoiceActionText : Subscriber<CampaignChoiceComponent>
	{
		private UnityEngine.UI.Text textField;

		protected override void start()
		{
			base.start();
			// The Text component is fetched in start, and modelChanged relies on that having
			// happened first.
			textField = GetComponent<UnityEngine.UI.Text>();
		}

		protected override void modelChanged()
		{
			textField.text = model.ActionText;
		}
	}

	public class CampaignChoiceView : DataComponentProviderView<CampaignChoiceComponent>
	{
		[SerializeField]
		private SubscriptionProvider cardReward;

		[SerializeField]
		private SubscriptionProvider currencyReward;

		[SerializeField]
		private RectTransform rewardAnchor;

		CampaignChoiceComponent model;

		public override CampaignChoiceComponent Model
		{
			get { return model; }
			set
			{
				base.Model = value;
				model = value;
				// Wraps the granted rewards in a new open LegacyWrappedReward that ignores
				// containers, so their type resolves immediately. The wrapper's own text is
				// hidden, and only Card or Gold content gets a preview prefab; any other type logs
				// an error.
				LegacyWrappedReward data = new LegacyWrappedReward(model.GrantedRewards, true);

				InternalRewardType content = data.InternalContent.GetOne<InternalRewardType>();
				SubscriptionProvider Prefab = null;

				// Be lazy here; remove any redundant text info (we have our own label, etc.)
				RewardText text = data.InternalContent.GetOne<RewardText>();
				text.Show = false;

				if (content.Value == InternalRewardType.Type.Card) {
					Prefab = cardReward;
				}
				else if (content.Value == InternalRewardType.Type.Gold) {
					Prefab = currencyReward;
				}
				else {
					UnityEngine.Debug.LogErrorFormat("Unknown reward type: {0}!", data.GetType());
				}

				if (Prefab != null) {
					SubscriptionProvider provider = GameObjectUtil.Instantiate(Prefab, rewardAnchor);
					provider.Data = data.InternalContent;
					// Stretching the anchors from 0 to 1 with a centred pivot makes the preview
					// fill rewardAnchor's rect.
					RectTransform trans = (RectTransform) provider.transform;
					trans.anchorMin = new Vector2(0.0f, 0.0f);
					trans.anchorMax = new Vector2(1.0f, 1.0f);
					trans.pivot = new Vector2(0.5f, 0.5f);
				}
			}
		}
	}
}
