/*
 * Shows or hides its GameObject to match RewardText.Show whenever the model changes.
 */
using cardinal.src.rewards.data;

namespace cardinal.src.rewards.rendering
{
	public class ToggleRewardTextDisplay : Subscriber<RewardText>
	{
		protected override void modelChanged()
		{
			gameObject.SetActive(model.Show);
		}
	}
}
