/*
 * Sets a story select button's label from the story state: Unowned shows buy, InProgress continue,
 * Completed replay, and any other state play.
 */
using UnityEngine;
using cardinal.src.stories.data;
using solnerex.core.ui.ugui.button;
using solnerex.core.localization;

namespace cardinal.src.stories.renderers
{
	[RequireComponent(typeof(ButtonSkinText))]
	public class StorySelectButtonText : Subscriber<StoryStateData>
	{
		ButtonSkinText text;

		[SerializeField]
		string playLabel = "stories.select.button.play";
		[SerializeField]
		string replayLabel = "stories.select.button.replay";
		[SerializeField]
		string continueLabel = "stories.select.button.continue";
		[SerializeField]
		string buyLabel = "stories.select.button.buy";

		void Awake()
		{
			this.GetComponentOrThrow(out text);
			// The label stays empty until a model arrives.
			text.Text = string.Empty;
		}

		protected override void modelChanged()
		{
			base.modelChanged();

			var locRef = string.Empty;
			switch(model.State)
			{
				case StoryStateData.States.Unowned:
					locRef = buyLabel;
					break;

				case StoryStateData.States.InProgress:
					locRef = continueLabel;
					break;

				case StoryStateData.States.Completed:
					locRef = replayLabel;
					break;

				default:
					locRef = playLabel;
					break;
			}

			// The label fields hold localization keys, and L.LT turns the chosen key into the
			// displayed text.
			text.Text = L.LT(locRef);
		}
	}
}
