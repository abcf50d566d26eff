/*
 * Gives ButtonSounds the enabled state of the FourStateButton on the same object, fetched once in
 * Awake.
 */
using UnityEngine;

[RequireComponent(typeof(solnerex.core.input.ui.button.FourState.FourStateButton))]
public class FourStateButtonSounds : ButtonSounds {
  solnerex.core.input.ui.button.FourState.FourStateButton button;

  void Awake() {
    button = GetComponent<solnerex.core.input.ui.button.FourState.FourStateButton>();
  }

  protected override bool isButtonEnabled {
    get {
      return button.ButtonEnabled;
    }
  }
}
