/*
 * Plays configured sounds for a button's hover and press states, all gated by the subclass's
 * isButtonEnabled. Hover is polled every frame: entering plays the within sound and leaving plays
 * the exit sound. Primary press down and up arrive as events registered in Start.
 */
using UnityEngine;
using solnerex.core.input;
using solnerex.core.events;
using solnerex.core.input.click;
using solnerex.core;

public abstract class ButtonSounds : MonoBehaviour {
  [SerializeField]
  string withinSound = null;
  [SerializeField]
  string exitSound = null;
  [SerializeField]
  string downSound = null;
  [SerializeField]
  string upSound = null;

  InputManager input;
  AudioObject withinLoop;

  protected abstract bool isButtonEnabled { get; }

  /// <summary>
  /// Holds the press that began on this button. The up sound plays only when that same press ends,
  /// and every up event clears it.
  /// </summary>
  Press held = null;
  bool previousWithin = false;

  public string UpSound
  {
      get
      {
          return upSound;
      }
      set
      {
          upSound = value;
      }
  }

  void Start() {
    input = InputManager.Find();

    transform.AddListener<DownEvent>(handleDown);
    transform.AddListener<UpEvent>(handleUp);
  }

  void handleDown(DownEvent evt) {
    if (evt.IsPrimaryPress() && isButtonEnabled) {
      held = evt.Press;
      playSound(downSound);
    }
  }

  void handleUp(UpEvent evt) {
    if (isButtonEnabled && evt.Press == held) {
      playSound(upSound);
    }
    held = null;
  }

  void Update() {
    updateWithinSounds();
  }

  void updateWithinSounds() {
    // Disabling the button counts as leaving it, so the within loop stops and the exit sound
    // plays.
    var within = isButtonEnabled && input.IsMouseOver(transform);

    if (within != previousWithin) {
      if (within) {
        withinLoop = playSound(withinSound);
      } else {
        stopWithin();
        playSound(exitSound);
      }
      previousWithin = within;
    }
  }

  AudioObject playSound(string sound) {
    // A null or empty sound name plays nothing and returns null.
    return string.IsNullOrEmpty(sound) ? null : AudioController.Play(sound);
  }

  void OnDisable() {
    stopWithin();
  }

  void stopWithin() {
    if (withinLoop != null) {
      // Only looping sounds are stopped here; one-shot sounds are left to finish.
      if (withinLoop.audioItem.Loop != AudioItem.LoopMode.DoNotLoop) {
        withinLoop.Stop();
      }
      withinLoop = null;
    }
  }
}
