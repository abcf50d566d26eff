/*
 * Resign restores the time scale, hides the dialog and executes ResignMatch. Cancel either closes
 * a playmat-opened dialog or steps back with GoBack.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using zen.src.menus;

namespace zen.src.match.monobehaviours.renderers.dialogs {
  public class ResignDialogRenderer : DialogRenderer {
    private bool fromPlaymat;

    /// <summary>
    /// Opened straight from the playmat, which paused the match: Cancel then resumes it.
    /// </summary>
    public ResignDialogRenderer FromPlaymat() {
      fromPlaymat = true;
      // Returning this lets the call be chained onto the code that opens the dialog.
      return this;
    }

    public void Resign() {
      Time.timeScale = 1f;
      Hide();
      CommandUtil.Execute(new global::zen.match.commands.ResignMatch());
    }

    public void Cancel() {
      if (fromPlaymat) {
        // Clearing the flag first means a later Cancel on a dialog not opened from the playmat
        // goes back instead.
        fromPlaymat = false;
        Time.timeScale = 1f;
        // Selections in ZenClickAndDrag are re-enabled here along with the time scale.
        Finder.FindOrThrow<ZenClickAndDrag>().disableSelections = false;
        Hide();
        return;
      }
      GoBack();
    }
  }
}
