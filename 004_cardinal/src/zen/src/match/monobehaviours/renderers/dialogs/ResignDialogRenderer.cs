using UnityEngine;
using zen.src.menus;

namespace zen.src.match.monobehaviours.renderers.dialogs {
  public class ResignDialogRenderer : DialogRenderer {
    public void Resign() {
      // Restores normal time before leaving, since the match may have been paused while the dialog
      // was open.
      Time.timeScale = 1f;
      Hide();
      CommandUtil.Execute(new zen.match.commands.ResignMatch());
    }

    public void Cancel() {
      GoBack();
    }
  }
}
