/*
 * Opens the profile dialog on a chosen tab by finding ProfileDialogs and executing a ShowDialog
 * command.
 */
using cardinal.ui;
using cardinal.src.ui.commands;
using cardinal.src.profile.dialog;
using cardinal.src.glossary;

using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.ui.ugui.tooltips;
using solnerex.core.commands;

using UnityEngine;
using UnityEngine.UI;


public class ProfileDialogButton : MonoBehaviour {

	[SerializeField] private ProfileTab tabToOpen;

	public void ShowDialog() {
		var dialogs = Finder.FindOrThrow<ProfileDialogs>();

		// The tab enum is passed as its integer value inside OpenedGlossaryTab, which is the data
		// the dialog receives.
		var data = new DataComposition(new OpenedGlossaryTab((int)this.tabToOpen));

		CommandUtil.Execute(new ShowDialog(dialogs.ProfileDialog, data));
	}
}
