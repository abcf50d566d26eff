/*
 * Register writes the entered email as one line to paxEmail.txt under persistentDataPath. It
 * creates the file if it is missing and appends otherwise, then clears the field and goes to the
 * thanks dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using zen.src.menus;

namespace zen.src.match.monobehaviours.renderers.dialogs {
  public class RegisterDialogRenderer : DialogRenderer {
    [SerializeField]
    private InputField email = null;

    public void Register() {
      string emailPath = Application.persistentDataPath + "/paxEmail.txt";

      if(!File.Exists(emailPath)) {
        File.WriteAllText(emailPath, email.text + "\n");
      }
      else {
        File.AppendAllText(emailPath, email.text + "\n");
      }
      email.text = "";
      Goto<ThanksForRegisteringDialogRenderer>(false);
    }

    public void Ok() {
      // Restores normal game speed before hiding the dialog.
      Time.timeScale = 1f;
      Hide();
    }
  }
}
