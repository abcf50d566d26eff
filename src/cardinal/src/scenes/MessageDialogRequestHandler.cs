/*
 * Handles a request of type T by showing a confirmation dialog and denying the request unless the
 * OK button is clicked. Start subscribes this component to the endorser for T and finds the
 * command executor before calling the start hook. Subclasses extend getDialogData by calling the
 * base version and adding their title, message and image.
 */
namespace cardinal.src.scenes
{
  using System.Collections;
  using cardinal.src.dialogs;
  using cardinal.src.ui.commands;
  using solnerex.core.commands;
  using solnerex.core;
  using solnerex.core.data.composition;
  using solnerex.core.endorsement;
  using solnerex.core.localization;
  using UnityEngine;

  public abstract class MessageDialogRequestHandler<T> : MonoBehaviour, IRequestHandler<T>
    where T : Request
  {
    [SerializeField]
    private Dialog dialogPrefab = null;

    private CommandExecutor executor;
    private SubscribableEndorser<T> endorser;

    private ShowDialog dialog;

    private bool quitting = false;

    private void Start()
    {
      endorser = Finder.FindOrThrow<SubscribableEndorser<T>>();
      endorser.Subscribe( this );

      executor = Finder.FindOrThrow<CommandExecutor>();
      start();
    }

    protected virtual void start()
    {
    }

    private void OnApplicationQuit()
    {
      quitting = true;
    }

    private void OnDestroy()
    {
      // While the application is quitting, the endorser is left alone instead of being
      // unsubscribed.
      if ( !quitting && endorser != null )
      {
        endorser.Unsubscribe( this );
        endorser = null;
      }
    }

    protected bool tryCloseDialog()
    {
      if ( dialog != null && !dialog.Completed )
      {
        dialog.Close();
        return true;
      }
      return false;
    }

    IEnumerator IRequestHandler<T>.Handle( T request )
    {
      var data = getDialogData();
      // The return data instance is taken before the dialog runs, and the clicked index is read
      // from it once the dialog completes.
      var dialogData = data.GetOne<DialogReturnData>();
      dialog = new ShowDialog( dialogPrefab, data );
      yield return executor.Execute( dialog );
      // Clearing the field makes tryCloseDialog return false once no dialog is showing.
      dialog = null;
      // Buttons are added as cancel then OK, so index 1 is OK; cancel or any other index denies
      // the request.
      if ( dialogData.ClickedButtonIndex != 1 )
      {
        request.Deny();
      }
    }

    protected virtual DataComposition getDialogData()
    {
      var cancel = new SimpleDialogButtonModel( (LocalizedString)"common.dialog.cancel", SimpleDialogButtonModel.Flavors.Cancel, true );
      var ok = new SimpleDialogButtonModel( (LocalizedString)"common.dialog.ok", SimpleDialogButtonModel.Flavors.DEFAULT, true );

      var composition = new DataComposition();
      composition.Add(
        new MessageDialogOpenSoundData( MessageDialog.OpenSounds.Alert ),
        new DialogButtonsData( false, cancel, ok ),
        new DialogReturnData()
      );
      return composition;
    }
  }
}
