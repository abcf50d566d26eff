/*
 * Options dialog whose button handlers move to other dialogs through Goto. The controller map also
 * chains ThenContinueTo back to this menu. Each frame, Update rebuilds the username label from
 * remembered preferences.
 */
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.input;
using zen.match.commands;
using zen.match.monobehaviours.renderers.dialogs;
using zen.src.menus;
using zen.src.preferences;

namespace zen.src.match.monobehaviours.renderers.dialogs {
  public class OptionsMenuRenderer : DialogRenderer {

    [SerializeField]
    private Text username;
    
    public void ShowChangePassword() {
      Goto<ChangePasswordDialog>(false);
    }

    public void OpenFeedback() {
      Goto<FeedBackDialog>(false);
    }

    public void OpenSoundOptions() {
      Goto<SoundOptionsRenderer>(false);
    }

    public void OpenControllerMap() {
      Goto<ControllerMapShieldDialog>(false).ThenContinueTo<OptionsMenuRenderer>(null);
    }

    public void OpenTraySelection() {
      Goto<TraySelectionDialog>(false);
    }

    private void Update() {
      // An empty or null remembered screenname blanks the label. Otherwise, a name "abc" with ID
      // 123 shows as "Your Friend Code: abc+123".
      if (!string.IsNullOrEmpty(Prefs.RememberedScreenname.Get())) {
        var screenname = Prefs.RememberedScreenname.Get();
        var screennameID = Prefs.RememberedScreennameID.Get();
        username.text = string.Format("Your Friend Code: {0}+{1}", screenname, screennameID);
      } else {
        username.text = "";
      }
    }
  }
}
