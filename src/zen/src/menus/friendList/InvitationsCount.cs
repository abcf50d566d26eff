/*
 * Shows a badge with the number of received invitations, or of all invitations when IncludeSent is
 * set. It hides the badge when the count is zero or the platform is not connected.
 */
using solnerex.core;
using solnerex.core.account;
using solnerex.core.platform.providers;
using solnerex.core.platform.websocket.incoming;
using JsonFx.Json;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using zen.src.ui;

namespace zen.src.menus.friendList {
  class InvitationsCount : MonoBehaviour {
    private PlatformProvider platform;
    private AccountProvider account;

    [SerializeField] private Text count = null;
    [SerializeField] private bool IncludeSent = false;

    void Awake() {
      platform = Finder.FindOrThrow<PlatformProvider>();
      account = Finder.FindOrThrow<AccountProvider>();

      // Subscribed in Awake and removed only in OnDestroy, so updates still arrive while the
      // object is hidden and can show it again.
      platform.Invitations.OnUpdated += UpdateInvitationCount;

      UpdateInvitationCount();
    }

    private void OnDestroy() {
      platform.Invitations.OnUpdated -= UpdateInvitationCount;
    }

    private void UpdateInvitationCount() {
      if (platform.Connected) {
        var total = IncludeSent ? platform.Invitations.All.Count() : platform.Invitations.ReceivedInvitations.Count();
        SetInvitationCount(total);
      } else {
        SetInvitationCount(0);
      }
    }

    private void SetInvitationCount(int friendCount) {
      gameObject.SetActive(friendCount > 0);
      count.text = friendCount.ToString();
    }
  }
}
