using cardinal.src.dialogs.dataComponents;
using solnerex.core.data.composition;

namespace cardinal.src.scenes
{
  /// <summary>
  /// Confirms logout, with an optional message override set before the request is handled.
  /// </summary>
  public class ConfirmLogout : MessageDialogRequestHandler<LogoutRequest>
  {
    private string messageOverride;

    public string MessageOverride
    {
      get { return messageOverride; }
      set { messageOverride = value; }
    }

    protected override DataComposition getDialogData()
    {
      var composition = base.getDialogData();
      // An empty or null override falls back to the unsaved deck warning while a deck has unsaved
      // changes, else to the default logout message key.
      var message = !string.IsNullOrEmpty( MessageOverride ) ? MessageOverride : HasUnsavedDeckChanges ? "deckbuilder.ui.unsavedChanges.body" : "logout.confirm.message";
      composition.Add(
        new DialogTitleData( "options.buttons.logout.title" ),
        new DialogMessageData( message ),
        new DialogImageData( "exit" )
      );
      return composition;
    }

    /// <summary>
    /// Set while a deck in the editor has unsaved changes.
    /// </summary>
    public bool HasUnsavedDeckChanges { get; set; }
  }
}
