/*
 * Base for emote menus. The open state is shown through the Animator's ShowMenu bool and by
 * enabling the child colliders, which are off while closed. Press and toggle requests collect
 * during the frame and are resolved in LateUpdate. A press inside the panel takes priority, then a
 * toggle, then any other press, which closes the menu. Subclasses hook awake and update, and they
 * set interactable, without which IsOpen never changes.
 */
using UnityEngine;
using solnerex.core.input;

namespace cardinal.src.emotes {
  [RequireComponent(typeof(Animator))]
  public abstract class EmotePanel : MonoBehaviour {
    private InputManager input;
    private bool pressedOnFrame = false;
    private bool toggleRequested = false;

    private Collider[] blockingColliders;

    private Animator animator;
    protected bool interactable = false;
    private bool isOpen = false;

    #region Lifecycle

    private void Awake() {
      input = InputManager.Find();
      animator = GetComponent<Animator>();
      // Child colliders are gathered once in Awake, so colliders added later are not toggled.
      blockingColliders = GetComponentsInChildren<Collider>();
      awake();
      // Applies the initial closed state so the colliders start disabled.
      updateShow();
    }

    protected virtual void awake() { }
    protected virtual void update() { }
    #endregion

    #region Inputs
    public void RequestToggleMenu() {
      // A disabled panel ignores requests, so they cannot build up and fire on re-enable.
      if (enabled) toggleRequested = true;
    }

    public void RequestPressOnFrame() {
      if (enabled) pressedOnFrame = true;
    }
    #endregion

    #region Update
    private void Update() {
      update();
    }

    private void LateUpdate() {
      // If a press and a toggle are both requested in one frame, this frame only clears the press,
      // and the toggle applies on the next LateUpdate.
      if (pressedOnFrame) {
        pressedOnFrame = false;
      } else if (toggleRequested) {
        IsOpen = !IsOpen;
        toggleRequested = false;
      } else if (input.AnyPressStarted) {
        IsOpen = false;
      }
    }
    #endregion

    #region View
    public bool IsOpen {
      get { return isOpen; }
      protected set {
        // Ignored while not interactable, and setting the same value does not re-run updateShow.
        if (interactable && isOpen != value) {
          isOpen = value;
          updateShow();
        }
      }
    }

    protected virtual void updateShow() {
      animator.SetBool("ShowMenu", IsOpen);
      for (int i = 0; i < blockingColliders.Length; ++i) {
        blockingColliders[i].enabled = IsOpen;
      }
    }
    #endregion
  }
}
