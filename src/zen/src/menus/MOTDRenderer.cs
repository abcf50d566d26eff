/*
 * Shows a server system message in US English and lets the player hide it later unless it is
 * marked severe. Configure must run before Ok, which records the message date as dismissed when
 * the box is ticked and then goes back.
 */
using UnityEngine;
using UnityEngine.UI;
using zen.src.menus.commands;
using zen.src.preferences;

namespace zen.src.menus
{
  public class MOTDRenderer : DialogRenderer, IInterstitial
  {
    [SerializeField]
    Text messageLabel = null;
    [SerializeField]
    Image background = null;
    [SerializeField]
    Color normalColor = Color.white;
    [SerializeField]
    Color urgentColor = Color.red;
    [SerializeField]
    Toggle dontShowAgain = null;

    ShowMOTD.SystemMessage message;
    bool urgent = false;

    public MOTDRenderer Configure(ShowMOTD.SystemMessage message)
    {
      this.message = message;
      messageLabel.text = message.MessageMap["en_US"];
      // Only the exact urgency string "severe" counts as urgent, and that also hides the opt-out
      // toggle.
      urgent = message.Urgency == "severe";
      background.color = urgent ? urgentColor : normalColor;
      dontShowAgain.gameObject.SetActive(!urgent);

      return this;
    }

    public void Ok()
    {
      if (!urgent && dontShowAgain.isOn) {
        Prefs.DismissedMOTD.Set(message.Date.ToString());
      }
      GoBack();
    }
  }
}
