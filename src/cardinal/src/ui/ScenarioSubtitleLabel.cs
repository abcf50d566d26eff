/*
 * Keeps a Text showing the subtitle of the subscribed campaign scenario display model.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core.data.composition;
using System;
using hydra.campaign;
using solnerex.core.ui.ugui;
using solnerex.core.localization;

namespace cardinal.src.ui
{
    [RequireComponent(typeof(Text))]
	public class ScenarioSubtitleLabel : VersionedSubscriber<CampaignScenarioDisplayComponent>
    {
		private Text text;

		void Awake()
		{
			text = this.gameObject.GetComponentOrThrow<Text>();
			// Cleared at wake so no text shows before the first dirtyUpdate.
			text.text = null;
		}

		protected override void dirtyUpdate()
		{
			// An unavailable model or a missing subtitle both show an empty label.
			if (this.model.Available && !String.IsNullOrEmpty(this.model.Subtitle))
			{
				text.text = this.model.Subtitle;
			}
			else
			{
				text.text = String.Empty;
			}
		}
	}
}
