/*
 * Lists sent invitations, received invitations and friends in one list, reusing row objects and
 * adding or removing rows to match the count. It rebuilds on provider update events while enabled,
 * and every frame while it is the top dialog. With no signed-in profile it clears the invitations
 * instead.
 */
using System;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.platform.providers;
using solnerex.core.platform.websocket.incoming;
using UnityEngine;

namespace zen.src.menus.friendList {
  public class FriendListMenu : DialogRenderer, IInterstitial {
    [SerializeField] private Transform friendsList = null;
    [SerializeField] private FriendListMenuItem friendPrefab = null;

    private PlatformFriends friends;
    private PlatformInvitations invitations;

    public void AddFriend() {
      Push<AddFriendDialog>();
    }

    private void Awake() {
      friends = Finder.FindOrThrow<PlatformProvider>().Friends;
      invitations = Finder.FindOrThrow<PlatformProvider>().Invitations;
    }

    PlatformProvider provider;
    private void OnEnable() {
      provider = Finder.FindOrThrow<PlatformProvider>();
      if (provider != null) {
        // Subscribed in OnEnable and removed in OnDisable, so a disabled menu does not rebuild on
        // events.
        provider.Friends.OnUpdated += listUpdated;
        provider.Invitations.OnUpdated += listUpdated;
      }
    }

    private void OnDisable() {
      if (provider != null) {
        provider.Friends.OnUpdated -= listUpdated;
        provider.Invitations.OnUpdated -= listUpdated;
      }
    }

    int CompareFriends(RosterEntry a, RosterEntry b) {
      return a.Online.CompareTo(b.Online);
    }

    private void Update() {
      if (Profile.Self == null) {
        this.invitations.Clear();
      } else {
        if (DialogRenderer.Top == this) {
          this.listUpdated();
        }
      }
    }

    private void listUpdated() {
      var count = friends.All.Count + invitations.All.Count;

      // Destroy takes effect at the end of the frame, so childCount does not shrink during this
      // loop and every row past count is removed.
      for (int i = count; i < friendsList.childCount; i++) {
        Destroy(friendsList.GetChild(i).gameObject);
      }

      for (int i = friendsList.childCount; i < count; i++) {
        Instantiate(friendPrefab).transform.SetParent(friendsList);
      }

      var sortedFriendsList = new List<RosterEntry>(friends.All);
      sortedFriendsList.Sort(CompareFriends);

      var index = 0;

      // Rows fill in this order: sent invitations, then received ones, then friends with offline
      // ones first.
      foreach (var invitation in invitations.SentInvitations) {
        friendsList.GetChild(index).GetComponent<FriendListMenuItem>().ConfigureSentInvitation(invitation);
        index++;
      }

      foreach (var invitation in invitations.ReceivedInvitations) {
        friendsList.GetChild(index).GetComponent<FriendListMenuItem>().ConfigureReceivedInvitation(invitation);
        index++;
      }

      foreach (var friend in sortedFriendsList) {
        friendsList.GetChild(index).GetComponent<FriendListMenuItem>().Configure(friend);
        index++;
      }
    }
  }
}
