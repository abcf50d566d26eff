using System.Collections;
using cardinal.src.dialogs;
using cardinal.src.login;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.composition;

namespace cardinal.src.ui.commands {
	/// <summary>
	/// Shows the spinner dialog with the progress of a command until closed.
	/// </summary>
	public class ShowProgress : Command {
		readonly IHasProgress progress;
		ShowDialog dialog;
		bool closeRequested;

		public ShowProgress(IHasProgress progress) {
			this.progress = progress;
		}

		protected override IEnumerator execute() {
			// A close requested before the command ran skips the dialog.
			if (!this.closeRequested) {
				this.dialog = new ShowDialog(Finder.FindOrThrow<CommonDialogs>().Spinner, new DataComposition(new ProgressData(this.progress)));
				CommandUtil.Execute(this.dialog);
				while (!this.dialog.Completed) {
					yield return null;
				}
			}
		}

		public void Close() {
			this.closeRequested = true;
			if (this.dialog != null && !this.dialog.Completed) {
				this.dialog.Close();
			}
		}
	}
}
