/*
 * Shows one friend or invitation row. It sets animator flags for the row's state and keeps the
 * account ID that its remove, accept and decline actions use.
 */
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.platform.providers;
using solnerex.core.platform.websocket.incoming;
using UnityEngine;
using UnityEngine.UI;

namespace zen.src.menus.friendList {
  public class FriendListMenuItem : MonoBehaviour {
    [SerializeField] private Animator animator = null;
    [SerializeField] private Text nameLabel = null;

    private string accountID = null;

    public void Configure(RosterEntry friend) {
      // Only the friend path skips the animator while its object is inactive in the hierarchy. The
      // label and ID are set either way.
      if (animator.gameObject.activeInHierarchy) {
        animator.SetBool("Online", friend.Online);
        animator.SetBool("Invitation", false);
        animator.SetBool("SentInvitation", false);
      }

      // Only the text before the first '+' is shown, so "name+tag" becomes "name".
      nameLabel.text = friend.Username.Split('+')[0];
      accountID = friend.AccountID;
    }

    public void ConfigureReceivedInvitation(InvitationEntry invitation) {
      animator.SetBool("SentInvitation", false);
      animator.SetBool("Invitation", true);

      nameLabel.text = invitation.FromUsername.Split('+')[0];
      accountID = invitation.From;
    }

    public void ConfigureSentInvitation(InvitationEntry invitation) {
      animator.SetBool("SentInvitation", true);
      animator.SetBool("Invitation", false);

      nameLabel.text = "Waiting for " + invitation.ToUsername.Split('+')[0] + " to accept";
      accountID = invitation.To;
    }

    public void RemoveFriend() {
      // Opens the confirmation on whichever dialog is on top and passes it the stored ID.
      DialogRenderer.Top.Push<RemoveFriendConfirmation>().ForAccount(accountID);
    }

    public void AcceptInvite() {
      CommandUtil.Execute(new AcceptFriendInvitation(accountID).InterruptAfter(10).OrElse(e => {
        Finder.FindOrThrow<FriendListMenu>().Push<ErrorDialog>().WithMessage("Error accepting friend invitation");
      }).WithSpinner(ZenSpinner.Type.Blocking));
    }

    public void DeclineInvite() {
      // The provider is told about the decline before the command is sent, so this call happens
      // even if the command later fails.
      Finder.FindOrThrow<PlatformProvider>().DeclineFriendInvite(accountID);

      CommandUtil.Execute(new DeclineFriendInvitation(accountID).InterruptAfter(10).OrElse(e => {
        Finder.FindOrThrow<FriendListMenu>().Push<ErrorDialog>().WithMessage("Error declining friend invitation");
      }).WithSpinner(ZenSpinner.Type.Blocking));
    }
  }
}
