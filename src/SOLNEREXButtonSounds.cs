/*
 * Gives ButtonSounds the enabled state of the SOLNEREXButton on the same object, fetched once in
 * Awake.
 */
using UnityEngine;

[RequireComponent(typeof(SOLNEREXButton))]
public class SOLNEREXButtonSounds : ButtonSounds {
  SOLNEREXButton button;

  void Awake() {
    button = GetComponent<SOLNEREXButton>();
  }

  protected override bool isButtonEnabled {
    get {
      return button.ButtonEnabled;
    }
  }
}
