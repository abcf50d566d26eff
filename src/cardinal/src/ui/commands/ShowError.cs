using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.ui.commands {
  /// <summary>
  /// Logs an error and shows it in the message dialog with one OK button; ends once the player has
  /// closed it. The error code is the message's format argument.
  /// </summary>
  public class ShowError : Command {
    private readonly LocalizedString title;
    private readonly LocalizedString message;
    private readonly ErrorInfo error;

    public ShowError(string titleKey, string messageKey) : this(titleKey, messageKey, ErrorInfo.NONE) {
    }

    public ShowError(string titleKey, string messageKey, ErrorInfo error) : this(new LocalizedString(titleKey), new LocalizedString(messageKey, error.Code), error) {
    }

    public ShowError(LocalizedString title, LocalizedString message) : this(title, message, ErrorInfo.NONE) {
    }

    private ShowError(LocalizedString title, LocalizedString message, ErrorInfo error) {
      this.title = title;
      this.message = message;
      this.error = error;
    }

    protected override IEnumerator execute() {
      Debug.LogError(string.Format("{0}: {1} ({2})", title.Key, message.Key, error));
      if (error.Exception != null) {
        Debug.LogException(error.Exception);
      }
      var data = MessageDialog.Create(title, message, MessageDialog.OpenSounds.Alert, false, new LocalizedString("common.dialog.ok"));
      yield return new ShowDialog(CommonDialogs.Find().MessagePrefab, data).Execute();
    }
  }
}
