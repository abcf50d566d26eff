/*
 * Command that shows the common spinner dialog, optionally after a delay, and completes when that
 * dialog completes. Close only records a request: if it arrives during the delay, the dialog is
 * never shown, and once the dialog exists, tryClose closes it. CloseAndWait also runs a coroutine
 * that ends once this command has completed.
 */
using System.Collections;
using cardinal.src.dialogs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.ui.commands {
	public class ShowSpinner : Command, IShowDialog {
		readonly float showDelay;
		ShowDialog spinner;
		
		public ShowSpinner(float showDelay = 0f) {
			this.showDelay = showDelay;
		}
		
		bool IShowDialog.Completed { get { return this.Completed; } }
		bool IShowDialog.Started { get { return this.Started; } }
		
		public DialogState State {
			// Before the dialog exists, the state reads Opening, or CLOSED once the command has
			// completed without ever showing it.
			get { return this.spinner == null ? (this.Completed ? DialogState.CLOSED : DialogState.Opening) : this.spinner.State; }
		}
		
		protected override IEnumerator execute() {
			if (this.showDelay > 0f) {
				// Unscaled time keeps the delay running even when Time.timeScale is slowed or
				// zero.
				var showAt = Time.unscaledTime + showDelay;
				while (!this.closeRequested && Time.unscaledTime < showAt) {
					yield return null;
				}
			}

			// After delay, check if spinner has been requested to close again, if it has skip queueing it
			if (!this.closeRequested) {
				var prefab = Finder.FindOrThrow<CommonDialogs>().Spinner;
				this.spinner = new ShowDialog(prefab, new DataComposition());
				CommandUtil.Execute(this.spinner);
				while (!this.spinner.Completed) {
					yield return null;
				}
			}
		}
		
		bool closeRequested;

		void tryClose() {
			if (this.Started && this.closeRequested && this.spinner != null && !this.spinner.Completed) {
				this.spinner.Close();
			}
		}
		
		public void Close() {
			this.closeRequested = true;
			tryClose();
		}

		public Coroutine CloseAndWait() {
			this.Close();
			return Finder.FindOrThrow<CommandExecutor>().Execute(wait());
		}

		IEnumerator wait() {
			while (!Completed) {
				yield return null;
			}
		}
	}
}
