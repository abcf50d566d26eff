/*
 * Plays a down sound on each primary press of this transform, and an up sound when that same press
 * is released. It has no enabled check and no hover sounds.
 */
using UnityEngine;
using solnerex.core.input;
using solnerex.core.events;
using solnerex.core.input.click;
using solnerex.core;

public class PressSounds : MonoBehaviour {
  [SerializeField]
  string downSound = null;
  [SerializeField]
  string upSound = null;

  Press held = null;

  void Start() {
    transform.AddListener<DownEvent>(handleDown);
    transform.AddListener<UpEvent>(handleUp);
  }

  void handleDown(DownEvent evt) {
    if (evt.IsPrimaryPress()) {
      held = evt.Press;
      AudioController.Play(downSound);
    }
  }

  void handleUp(UpEvent evt) {
    // A release from a different press plays nothing, but it still clears held.
    if (evt.Press == held) {
      AudioController.Play(upSound);
    }
    held = null;
  }
}
