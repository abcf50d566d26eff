/*
 * Builds a picker for a friend match. Each ScrollRect slot gets its own copy of the same rows: a
 * no-opponent row, the friends and an AI row, padded by blank rows. The row nearest a slot's own
 * position counts as that slot's choice. Show rebuilds the rows and then adds scroll and toggle
 * listeners, which Hide removes, so reopening does not stack them. Each scroll re-checks the
 * choices to enable the challenge button, and SendChallenge turns them into friend IDs, an AI
 * count and a difficulty.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.input.compositeModule;
using solnerex.core.platform.providers;
using solnerex.core.platform.websocket.incoming;
using solnerex.core.session;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using zen.src.matchMaking;
using zen.src.preferences;
using zen.src.ui.commands;

namespace zen.src.menus.friendList {
  public class FriendGameMenu : DialogRenderer, IInterstitial {

    [SerializeField] private ScrollRect[] friendSlots = null;
    [SerializeField] private FriendGameMenuItem friendPrefab = null;
    [SerializeField] private Transform blankLinePrefab = null;
    [SerializeField] private int blankLines = 2;
    [SerializeField] private Button challengeButton = null;
    /// <summary>
    /// Difficulty values sent with a challenge. One is picked by the index of the first toggle that
    /// is on, so this order follows difficultyToggles.
    /// </summary>
    [SerializeField] private int[] difficulties = new int[] {
      1,
      5,
      10
    };
    [SerializeField] private Toggle[] difficultyToggles = null;
    [SerializeField] private Toggle expansionToggle = null;
    private PlatformFriends friends = null;

    //index used to find what number friend we are
    int scrollItemCount = 0;

    private void Awake() {
      friends = Finder.FindOrThrow<PlatformProvider>().Friends;
    }

    public override IEnumerator Show() {
      // Rows are rebuilt before the base show runs, so the slots already hold current entries when
      // the dialog appears.
      listUpdated();

      yield return CommandUtil.Execute(base.Show());

      foreach (var slot in this.friendSlots) {
        slot.onValueChanged.AddListener(OnValidateSelection);
      }

      for (var i = 0; i < this.difficultyToggles.Length; ++i) {
        // A toggle is on only when its index equals the saved AI level, so the saved level is a
        // toggle index, not a difficulty value.
        this.difficultyToggles[i].isOn = i == Prefs.SoloAILevel.Get().Get();
        this.difficultyToggles[i].onValueChanged.AddListener(this.SaveAILevel);
      }
    }

    public override void Hide() {
      base.Hide();
      foreach (var friendSlot in this.friendSlots) {
        // Normalized position 1 is the top, so the next Show starts with every slot scrolled back
        // up.
        friendSlot.verticalNormalizedPosition = 1;
        friendSlot.onValueChanged.RemoveListener(OnValidateSelection);
      }

      foreach (var toggle in this.difficultyToggles) {
        toggle.onValueChanged.RemoveListener(this.SaveAILevel);
      }
    }

    /// <summary>
    /// The toggle's own value is ignored. The saved level is the index of the first toggle that is
    /// on.
    /// </summary>
    private void SaveAILevel(bool useless) {
      Prefs.SoloAILevel.Set(this.difficultyToggles.FirstIndexOf(a => a.isOn));
    }

    int CompareFriends(RosterEntry a, RosterEntry b) {
      // A bool comparison puts false first, so offline friends sort before online ones.
      return a.Online.CompareTo(b.Online);
    }

    private void listUpdated() {
      //The order of instantiating the scrolls is EXTREMELY important.
      //If done out of sync your scroll values may be 0 then 100, instead of 0 then 1
      foreach (var friendSlot in this.friendSlots) {
        //destroy all game object beyond the first blank lines, at once, so the rows made below
        //follow the friends as they are now
        var numberOfChildren = this.friends.All.Count + 2 + (2 * this.blankLines);

        // Children below blankLines are kept, so leading blank rows from an earlier call are
        // reused.
        for (int i = friendSlot.content.childCount - 1; i >= this.blankLines; i--) {
          DestroyImmediate(friendSlot.content.GetChild(i).gameObject);
        }

        //create new ones for every line where transform doesn't exist.
        for (int i = friendSlot.content.childCount; i < numberOfChildren; i++) {
          // first blank line offscreen
          if (i < this.blankLines) {
            GameObjectUtil.Instantiate(this.blankLinePrefab, friendSlot.content);
            continue;
          }

          // last blank line offscreen
          if (i >= numberOfChildren - this.blankLines) {
            GameObjectUtil.Instantiate(this.blankLinePrefab, friendSlot.content);
            continue;
          }

          // Both branches make a friend row, so every index between the two blank ranges gets one.
          if (i + this.blankLines < numberOfChildren - this.blankLines - 1) {
            GameObjectUtil.Instantiate(this.friendPrefab, friendSlot.content);
            continue;
          }

          GameObjectUtil.Instantiate(this.friendPrefab, friendSlot.content);
        }

        //reset before updating friends
        scrollItemCount = blankLines;

        // no opponent selected
        friendSlot.content.GetChild(scrollItemCount).GetComponent<FriendGameMenuItem>().ConfigureAsUnassigned();
        scrollItemCount++;

        // friends
        var sortedFriendsList = new List<RosterEntry>(friends.All);
        sortedFriendsList.Sort(CompareFriends);

        foreach (var friend in sortedFriendsList) {
          friendSlot.content.GetChild(scrollItemCount).GetComponent<FriendGameMenuItem>().Configure(friend);
          scrollItemCount++;
        }

        // ai
        friendSlot.content.GetChild(scrollItemCount).GetComponent<FriendGameMenuItem>().ConfigureAsAI();
      }
    }

    /// <summary>
    /// Returns the child nearest to the ScrollRect's own position, skipping children without a
    /// FriendGameMenuItem. Returns null when there is none.
    /// </summary>
    private Transform ClosestSelection(ScrollRect friendSlot) {
      Transform closestSelection = null;
      foreach (Transform child in friendSlot.content.transform) {
        if (closestSelection == null || Vector3.Distance(friendSlot.transform.position, child.position) < Vector3.Distance(friendSlot.transform.position, closestSelection.position)) {
          if (child.GetComponent<FriendGameMenuItem>() != null) {
            closestSelection = child;
          }
        }
      }
      return closestSelection;
    }

    /// <summary>
    /// The position argument is unused, and every slot is re-evaluated. The button turns on only
    /// when at least one slot shows a friend and no friend is chosen in two slots.
    /// </summary>
    private void OnValidateSelection(Vector2 position) {
      bool available = false;
      bool sameMenu = false;

      var ids = new List<string>();


      foreach (var friendSlot in this.friendSlots) {
        var closestSelection = ClosestSelection(friendSlot);

        if (closestSelection != null) {
          var item = closestSelection.GetComponent<FriendGameMenuItem>();
          // This is checked before adding, so only a repeat of an earlier slot's friend ID sets
          // sameMenu. AI and no-opponent rows never add IDs.
          if (ids.Contains(item.accountID)) {
            sameMenu = true;
          }
          if (item.type == FriendGameMenuItem.SelectionType.Friend) {
            available = true;
            ids.Add(item.accountID);
          }
        }
      }

      challengeButton.interactable = available && !sameMenu;
    }

    /// <summary>
    /// Slots on the no-opponent row add nothing, and each AI slot adds one to numberOfAIs.
    /// </summary>
    public void SendChallenge() {
      var friendAccountIds = new List<AccountID>();
      int numberOfAIs = 0;

      foreach (var friendSlot in friendSlots) {
        var closestSelection = ClosestSelection(friendSlot);

        if (closestSelection != null) {
          var item = closestSelection.GetComponent<FriendGameMenuItem>();

          if (item.type == FriendGameMenuItem.SelectionType.Friend) {
            friendAccountIds.Add(new AccountID(item.accountID));
          } else if(item.type == FriendGameMenuItem.SelectionType.AI) {
            numberOfAIs++;
          }
        }
      }

      // The request is interrupted after 10 and logs a failure without a dialog. A blocking
      // spinner shows while it runs.
      CommandUtil.Execute(new RequestFriendMatch(friendAccountIds.ToArray(), numberOfAIs, this.difficulties[this.difficultyToggles.FirstIndexOf(a => a.isOn)], this.expansionToggle.isOn).InterruptAfter(10).OrElse(e => Debug.LogError("error with no modal: " + e)).WithSpinner(ZenSpinner.Type.Blocking));
      CommandUtil.Execute(new ShowSpinner(2f, ZenSpinner.Type.Blocking));
    }
  }
}
