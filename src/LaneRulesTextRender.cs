/*
 * Keeps the lane-rules display text from the scenario lanes data and shows the initially hidden
 * rules button once rules text exists. ShowPreview opens a message dialog with that text and one
 * OK button, adding close behavior data before the ShowDialog command runs.
 */
using cardinal.src.campaign.data;
using cardinal.src.ui.commands;
using cardinal.src.dialogs;
using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine.UI;

public class LaneRulesTextRender : Subscriber<ScenarioLanesData> 
{
	private string lanepreviewString = string.Empty;

	[UnityEngine.SerializeField]
	Button laneRulesButton;

	private void Awake()
	{
		laneRulesButton.gameObject.SetActive(false);
	}

	protected override void modelChanged ()
	{
		base.modelChanged ();
		lanepreviewString = model.laneRules.Value.DisplayText;
		// The button is shown only when both the display text and the raw original value are
		// non-empty.
		if (!string.IsNullOrEmpty(model.laneRules.Value.DisplayText) 
		    && !string.IsNullOrEmpty((string)model.laneRules.OriginalValue))
		{
			laneRulesButton.gameObject.SetActive(true);
		}
	}

	public void ShowPreview()
	{
		DataComposition message = MessageDialog.Create (
			"campaign.preview.dialog.title",
			lanepreviewString,
			false,
			new string[] { "common.dialog.ok" }
			);
		
		message.Add (new DialogCloseBehaviorData(true, true));
		ShowDialog msgCommand = new ShowDialog(
			CommonDialogs
				.Find()
				.MessagePrefab,
			message
			);
		
		CommandUtil.Execute(msgCommand);
	}
}
