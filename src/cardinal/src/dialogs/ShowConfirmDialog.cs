/*
 * Shows a two-button message dialog with an alert open sound and records whether the confirm
 * button was chosen. execute builds the dialog data, runs ShowDialog step by step, then reads the
 * clicked index back from the shared DialogReturnData.
 */
using System.Collections;
using cardinal.src.prefabs;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.util;

namespace cardinal.src.dialogs {
	public class ShowConfirmDialog : Command {

		/// <summary>
		/// False until execute has finished; true only when the button at index 1 was clicked.
		/// </summary>
		public bool Confirmed {
			get;
			private set;
		}

		private readonly LocalizedString title;
		private readonly LocalizedString message;
		private readonly LocalizedString noButton;
		private readonly LocalizedString yesButton;

		/// <summary>
		/// Uses the localization keys for cancel and ok as the button labels.
		/// </summary>
		public ShowConfirmDialog(LocalizedString title, LocalizedString message) : this(title, message, (LocalizedString)"common.dialog.cancel", (LocalizedString)"common.dialog.ok") {
		}

		public ShowConfirmDialog(LocalizedString title, LocalizedString message, LocalizedString noButton, LocalizedString yesButton) {
			this.title = title;
			this.message = message;
			this.noButton = noButton;
			this.yesButton = yesButton;
		}

		protected override IEnumerator execute() {
			DialogReturnData returnData = new DialogReturnData();
			// Cancel is listed before confirm, so cancel is index 0 and confirm index 1; the check
			// at the end depends on this order.
			var cancel = new SimpleDialogButtonModel(noButton, SimpleDialogButtonModel.Flavors.Cancel, true);
			var confirm = new SimpleDialogButtonModel(yesButton, SimpleDialogButtonModel.Flavors.DEFAULT, true);
			var dialogData = new DataComposition(new MessageDialogOpenSoundData(MessageDialog.OpenSounds.Alert), new DialogButtonsData(false, cancel, confirm), new DialogMessageData(message, true), returnData);
			// A null title leaves out the title data.
			if (title != null) {
				dialogData.Add(new DialogTitleData(title));
			}
			// The dialog steps run inside this command, so returnData has been filled before
			// Confirmed is set.
			foreach (var step in new ShowDialog(Finder.FindOrThrow<CommonDialogs>().MessagePrefab, dialogData)) {
				yield return step;
			}
			Confirmed = returnData.ClickedButtonIndex == 1;
		}

	}
}
