/*
 * Shows either the audio-only or the audio and video settings dialog, then commits or undoes the
 * edits. The dialog's data wrappers write straight into the live audio and video models. Pressing
 * the single OK button, index 0, saves both models and applies the video settings, while any other
 * outcome reverts both models.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.localization;
using cardinal.src.ui.commands;
using UnityEngine;

public class ShowSettingsDialog : Command
{
	private bool audioOnly;

	public ShowSettingsDialog(bool audioOnly)
	{
		this.audioOnly = audioOnly;
	}

	protected override IEnumerator execute()
	{
		var dialogs = Finder.FindOrThrow<CommonDialogs>();
		var prototype = audioOnly ? dialogs.AudioSettings : dialogs.AudioVideoSettings;
		var returnData = new DialogReturnData();
		var audioModel = GameObjectUtil.Find<HydraAudioController>().Model;
		var videoModel = GameObjectUtil.Find<VideoPreferences>();
		var settings = new DataComposition();
		settings.Add(new DialogButtonsData(true, new SimpleDialogButtonModel((LocalizedString) "common.dialog.ok", SimpleDialogButtonModel.Flavors.DEFAULT, true)));
		settings.Add(new AudioSettingsData(audioModel));
		// Video data is added even for the audio-only prototype.
		settings.Add(new VideoSettingsData(videoModel.Model));
		settings.Add(new DialogTitleData((LocalizedString) new LocalizableText("options.title")));
		settings.Add(returnData);
		var command = new ShowDialog(prototype, settings);
		yield return Finder.FindOrThrow<solnerex.core.commands.CommandExecutor>().Execute(command);
		if (returnData.ClickedButtonIndex == 0)
		{
			audioModel.Save();
			videoModel.Model.Save();
			videoModel.Apply();
		}
		else
		{
			audioModel.Revert();
			videoModel.Model.Revert();
		}
	}
}
