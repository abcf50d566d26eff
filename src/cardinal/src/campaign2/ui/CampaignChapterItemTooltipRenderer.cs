/*
 * Sets the hover tooltip string of a campaign chapter row from its model. For a reward row it
 * looks up the scenario at the same campaign and act but the previous chapter index, and shows
 * that scenario's post-completion description. dirtyUpdate does nothing, so the tooltip only
 * changes on modelChanged.
 */
using cardinal.src.campaign.data;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.localization;
using solnerex.core.progression;
using solnerex.core.ui.ugui.tooltips;
using hydra.campaign;
using hydra.attributes;
using UnityEngine;

namespace cardinal.src.campaign2.ui
{
	/// <summary>
	/// This class is used to render the campaign chapter tooltips (on both the map and the choice UI) when a chapter row
	/// is hovered over.
	/// </summary>
	[RequireComponent(typeof(StringTooltipSource))]
	internal class CampaignChapterItemTooltipRenderer : VersionedSubscriber<CampaignScenarioDisplayComponent>
	{

		#region -------------------- Unity Lifecycle --- (From Subscriber) ---

		private StringTooltipSource tooltipString;

		private void Awake()
		{
			tooltipString = gameObject.GetComponent<StringTooltipSource>();
		}
		#endregion
		#region -------------------- VersionedSubscriber ------------------


		protected override void dirtyUpdate()
		{
		}

		protected override void modelChanged()
		{
			var campaignProvider = Finder.FindOrThrow<CampaignProvider>();

			if (Model.isReward)
			{
				// A reward row at chapter index 3 shows the description of the scenario at index
				// 2.
				var scenario = campaignProvider.ScenarioAtIndex(
					Model.ChapterData.campaignIndex,
					Model.ChapterData.actIndex,
					Model.ChapterData.chapterIndex - 1);

				var scenarioAttributes = (ReadOnlyAttributes)scenario;
				tooltipString.TooltipString = (string)scenarioAttributes.GetAttribute<LocalizableText>(HydraAttributes.HydraPostCompletionDescription).Value;
			}
			else
			{
				// Non-reward rows get an empty string, replacing any text left from an earlier
				// model.
				tooltipString.TooltipString = string.Empty;
			}
		}

		#endregion
	}
}
