using cardinal.src.dialogs.dataComponents;
using cardinal.src.scenes;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.endorsement;

/// <summary>
/// Asks for confirmation before the application exits, adding a title, a message and an exit image
/// to the base OK/Cancel dialog.
/// </summary>
public class ConfirmApplicationQuit : MessageDialogRequestHandler<ExitApplicationRequest>
{
  protected override DataComposition getDialogData()
  {
    var composition = base.getDialogData();
    composition.Add(
      new DialogTitleData( "exitApplication.confirm.title" ),
      new DialogMessageData( HasUnsavedDeckChanges ? "deckbuilder.ui.unsavedChanges.body" : "exitApplication.confirm.message" ),
      new DialogImageData( "exit" )
    );
    return composition;
  }

  /// <summary>
  /// Set while a deck in the editor has unsaved changes: the dialog then warns that they will be
  /// lost.
  /// </summary>
  public bool HasUnsavedDeckChanges { get; set; }
}
