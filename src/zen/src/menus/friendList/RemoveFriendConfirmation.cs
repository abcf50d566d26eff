/*
 * Confirms removing a friend. ForAccount must set the account before RemoveFriend sends the
 * request, which closes the dialog on success and switches to an error dialog on failure.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.platform.providers;
using solnerex.core.platform.websocket.incoming;
using UnityEngine;
using UnityEngine.UI;
using zen.src.ui.commands;

namespace zen.src.menus.friendList {
  public class RemoveFriendConfirmation : DialogRenderer {

    string accountID;

    public RemoveFriendConfirmation ForAccount(string accountID) {
      this.accountID = accountID;
      return this;
    }

    public void RemoveFriend() {
      CommandUtil.Execute(new RemoveFriend(accountID).InterruptAfter(10).ThenMaybe(new AtomicAction(() => GoBack())).OrElse(e => {
        Goto<ErrorDialog>(false).WithMessage("Error removing friend");
      }).WithSpinner(ZenSpinner.Type.Blocking));
    }
  }
}
