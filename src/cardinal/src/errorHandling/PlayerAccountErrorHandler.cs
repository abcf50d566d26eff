/*
 * Handles player account errors. Three known codes show a modal message dialog with a title, the
 * code-specific message and an OK button, and then return to the main menu scene. Any other code,
 * whether or not it reports failure, is queued on the ErrorQueue under the general account key.
 */
using System;
using cardinal.src.account;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.errorInfo;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.errorHandling  {
	public class PlayerAccountErrorHandler : IHandleErrorInfo {
		private readonly ErrorQueue queue;
		private const string ACCOUNT_ERROR = "profileProgression.error";
		private const string PROFILE_TIMEOUT = "profileProgression.error.timeout";
		private const string CHARACTER_NOT_SELECTED = "profileProgression.characterNotSelected";

		public PlayerAccountErrorHandler(ErrorQueue queue) {
			this.queue = queue;
		}

		public void Handle(ErrorInfo error) {
			string localizationKey = null;

			switch (error.Code) {
				case 2410000:
					localizationKey = ACCOUNT_ERROR;
					break;
				case 2410001:
					localizationKey = PROFILE_TIMEOUT;
					break;
				case 2410002:
					localizationKey = CHARACTER_NOT_SELECTED;
					break;
			}

			// localizationKey is set only by the three listed codes.
			if (!String.IsNullOrEmpty(localizationKey)) {
				// Then chains the scene change so it runs after the message dialog command
				// completes.
				CommandUtil.Execute(
					new ShowDialog(
						CommonDialogs.Find().MessagePrefab,
						MessageDialog.Create(
							new LocalizedString("broadcast.dialog.title"),
							new LocalizedString(localizationKey, error.Code),
							MessageDialog.OpenSounds.DEFAULT,
							false,
							new[] { new LocalizedString("common.dialog.ok") }
						), true
					).Then(new ChangeScene(SceneName.MainMenu))
				);
			} else {
				queue.Enqueue(new ErrorLog(ACCOUNT_ERROR, error));
			}


		}
	}
}
