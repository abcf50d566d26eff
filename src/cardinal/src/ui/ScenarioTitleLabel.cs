/*
 * Shows a campaign scenario's title in the required Text, which is blank from Awake and refreshed
 * on each dirty update.
 */
using hydra.campaign;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui {
	[RequireComponent(typeof(Text))]
	public class ScenarioTitleLabel : VersionedSubscriber<CampaignScenarioDisplayComponent>
	{
		Text text;

		public ScenarioTitleLabel() {
		}

		void Awake() {
			text = this.gameObject.GetComponentOrThrow<Text>();
			text.text = null;
		}

		protected override void dirtyUpdate() {
			text.text = model.Title;
		}
	}
}
