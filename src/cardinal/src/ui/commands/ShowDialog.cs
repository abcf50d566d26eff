/*
 * Opens a dialog through the scene's DialogLocator and keeps running until that dialog closes or
 * its Unity object is destroyed, then destroys the dialog's game object. Non-alert dialogs first
 * wait for any open dialog to close, while alerts open at once. Close only sets a flag that the
 * running coroutine acts on, and CloseAndWait returns a coroutine that ends once Completed is
 * true.
 */
using System;
using System.Collections;
using cardinal.src.dialogs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine;
using IShowDialog = cardinal.src.ui.commands.IShowDialog;

namespace cardinal.src.ui.commands {
  public class ShowDialog : Command, IShowDialog {
    private readonly bool isAlert;
    private readonly IDialog prefab;
    public readonly DataComposition Data;
    private IDialog dialog;
    private bool closeRequested;

    public ShowDialog(IDialog prefab, DataComposition data) : this(prefab, data, false) {
    }

    public ShowDialog(IDialog prefab, DataComposition data, bool isAlert) {
      if (prefab == null) {
        throw new ArgumentNullException("Prefab cannot be null!");
      }
      if (data == null) {
        throw new ArgumentNullException("Data cannot be null!");
      }
      this.isAlert = isAlert;
      this.prefab = prefab;
      Data = data;
    }

    /// <summary>
    /// Reports Opening until execute has assigned the dialog, so callers that poll before the
    /// command runs still get a state.
    /// </summary>
    public DialogState State {
      get {
        if (dialog == null) {
          return DialogState.Opening;
        }
        return dialog.State;
      }
    }

    protected override IEnumerator execute() {
      DialogLocator dialogLocator = Finder.FindOrThrow<DialogLocator>();
      if (!isAlert && dialogLocator.DialogOpen) {
        Debug.LogWarning("WARNING: Waiting for a previous open dialog to close before continuing!");
        while (dialogLocator.DialogOpen) {
          yield return null;
        }
      }
      dialog = dialogLocator.OpenDialog(isAlert, prefab, Data);
      // The cast to UnityEngine.Object uses Unity's overloaded null check, so a dialog destroyed
      // elsewhere ends the loop instead of polling forever.
      while (dialog.State != DialogState.CLOSED && (dialog as UnityEngine.Object) != null) {
        // A close requested while the dialog is still opening is held back until the dialog
        // reaches Open.
        if (closeRequested && dialog.State == DialogState.Open) {
          dialog.Close();
        } else {
          yield return null;
        }
      }
      if ((dialog as UnityEngine.Object) != null) {
        GameObjectUtil.Destroy(dialog.gameObject);
      }
    }

    public void Close() {
      closeRequested = true;
    }

    public Coroutine CloseAndWait() {
      Close();
      var commandExecutor = Finder.FindOrThrow<CommandExecutor>();
      return commandExecutor.Execute(wait());
    }

    private IEnumerator wait() {
      while (!Completed) {
        yield return null;
      }
    }

    /// <summary>
    /// Passes a single OK button key, while ShowDefaultMessage leaves the buttons to
    /// MessageDialog.Create's defaults.
    /// </summary>
    public static ShowDialog ShowDefaultDialog(string title, string body) {
      string[] buttonText = { "common.dialog.ok" };
      DataComposition data = MessageDialog.Create(title, body, false, buttonText);
      return new ShowDialog(CommonDialogs.Find().MessagePrefab, data);
    }

    public static ShowDialog ShowDefaultMessage(string title, string body) {
      DataComposition data = MessageDialog.Create(title, body);
      return new ShowDialog(CommonDialogs.Find().MessagePrefab, data);
    }

    bool IShowDialog.Completed {
      get { return Completed; }
    }

    bool IShowDialog.Started {
      get { return Started; }
    }
  }
}
