/*
 * A command that builds an EditDeck with a null first argument and the campaign scene, then yields
 * each of its steps in turn as its own.
 */
using System.Collections;
using solnerex.core.commands;
using hydra.deckeditor.commands;
using cardinal;
using cardinal.src.campaign.ui;

public class NewCampaignDeck : Command 
{
	public NewCampaignDeck() {}

	protected override IEnumerator execute()
	{
		EditDeck edit = new EditDeck(null, SceneName.Campaign);
		foreach (var step in edit)
			yield return step;
	}
}
