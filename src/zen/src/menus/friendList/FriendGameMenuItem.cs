/*
 * A selectable row in the friend-match picker that records who it stands for. Under gamepad input
 * it drives its own highlight and asks the parent ScrollRectElementSnap to scroll it into place.
 */
using solnerex.core;
using solnerex.core.input.compositeModule;
using solnerex.core.platform.websocket.incoming;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace zen.src.menus.friendList {
  public class FriendGameMenuItem : Selectable {
    [SerializeField] private GameObject highlight = null;
    [SerializeField] private Text nameLabel = null;
    public SelectionType type = SelectionType.Unassigned;
    public string accountID = null;
    public enum SelectionType {
      Unassigned,
      Friend,
      AI
    }

    public void Configure(RosterEntry friend) {
      nameLabel.text = friend.Username;
      accountID = friend.AccountID;
      type = SelectionType.Friend;
    }

    /// <summary>
    /// accountID is left unchanged here.
    /// </summary>
    public void ConfigureAsAI() {
      nameLabel.text = "AI";
      type = SelectionType.AI;
    }

    public void ConfigureAsUnassigned() {
      nameLabel.text = "--";
      type = SelectionType.Unassigned;
    }

    private void Update() {
      var currentInputModuleType = EventSystem.current.GetComponentOrThrow<CurrentInputModuleType>();
      // Under other input types the highlight is not touched.
      if (currentInputModuleType.CurrentType == "Gamepad") {
        highlight.SetActive(currentSelectionState == SelectionState.Highlighted);
      }
    }

    public override void OnSelect(BaseEventData eventData) {
      base.OnSelect(eventData);

      var currentInputModuleType = EventSystem.current.GetComponentOrThrow<CurrentInputModuleType>();

      if (currentInputModuleType.CurrentType == "Gamepad") {
        var elementSnap = GetComponentInParent<ScrollRectElementSnap>();


        // The coroutine is started on the snap component, so it runs there and its
        // StopAllCoroutines can end it.
        elementSnap.StartCoroutine(elementSnap.LerpToGameObject(this.gameObject));
      }
    }
  }
}
