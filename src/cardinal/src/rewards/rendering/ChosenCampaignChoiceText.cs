/*
 * Shows the committed campaign choice's display text; before commit the text is left as it is.
 */
namespace cardinal.src.rewards.rendering {
	using cardinal.src.rewards.data;
	using UnityEngine;
	using UnityEngine.UI;

	[RequireComponent(typeof(Text))]
	public class ChosenCampaignChoiceText : VersionedSubscriber<CampaignChoiceReturnData> {

		Text text;

		protected override void start() {
			text = GetComponent<Text>();
		}

		protected override void dirtyUpdate() {
			if (model.Committed) {
				text.text = model.Choice.Selection.DisplayText;
			}
		}
	}
}
