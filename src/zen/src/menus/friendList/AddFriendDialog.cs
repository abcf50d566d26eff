/*
 * Lets the player type an email or screen name and send a friend invitation. Update enables the
 * add button only while the text matches either pattern. AddFriend sends the request behind a
 * blocking spinner and chains Reset to clear the field.
 */
using solnerex.core.commands;
using solnerex.core.platform.providers;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using zen.src.ui.commands;

namespace zen.src.menus.friendList {
  public class AddFriendDialog : DialogRenderer {
    [SerializeField] private InputField emailOrScreenname = null;
    [SerializeField] private Button addFriend = null;

    bool validEmail {
      get {
        return Regex.Match(emailOrScreenname.text, ".+@.+\\..+").Success;
      }
    }

    bool validScreenName {
      get {
        // Screen names end in "+" and exactly four digits, so a name with a numeric suffix can
        // pass.
        return Regex.Match(emailOrScreenname.text, ".+\\+\\d{4}$").Success;
      }
    }

    void Update() {
      var valid = this.validEmail || this.validScreenName;

      // Writes only on change, to avoid touching the button every frame.
      if (valid != addFriend.interactable) {
        addFriend.interactable = valid;
      }
    }

    public void AddFriend() {
      // A 404 error code gets the account-not-found message, and any other error gets the generic
      // one.
      CommandUtil.Execute(new SendFriendInvitation(this.emailOrScreenname.text).InterruptAfter(10).ThenMaybe(() => Goto<InvitationSentDialog>(false)).OrElse(e => {
        switch(e.Code) {
          case 404:
            Push<ErrorDialog>().WithMessage("Error sending friend invitation: Account Not Found");
            break;
          default:
            Push<ErrorDialog>().WithMessage("Error sending friend invitation");
            break;
        }
      }).Then(() => Reset()).WithSpinner(ZenSpinner.Type.Blocking));
    }

    public void Back() {
      GoBack();
    }

    private void Reset() {
      // Emptying the text makes both checks fail, so the next Update disables the button.
      this.emailOrScreenname.text = "";
    }
  }
}
