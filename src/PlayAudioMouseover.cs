/*
 * Plays one sound when the mouse moves over this transform and another when it leaves. The input
 * manager is polled each frame, and a sound plays only when the over state flips.
 */
using UnityEngine;

using solnerex.core.input;

public class PlayAudioMouseover : MonoBehaviour {

	[SerializeField] private string withinSound = null;
	[SerializeField] private string exitSound = null;

	private InputManager input;
	private AudioObject withinLoop;
	private bool previousWithin = false;

	private void Start() {
		this.input = InputManager.Find();
	}

	private void Update() {
		var isWithin = input.IsMouseOver(this.transform);
		if( isWithin != this.previousWithin ) {
			if( isWithin ) {
				this.withinLoop = this.playSound(withinSound);
			} else {
				this.stopWithin();
				this.playSound(exitSound);
			}
			this.previousWithin = isWithin;
		}
	}

	private AudioObject playSound(string sound) {
		return string.IsNullOrEmpty(sound) ? null : AudioController.Play(sound);
	}

	private void OnDisable() {
		this.stopWithin();
		// Resetting the state means that re-enabling the component while the mouse is over it
		// plays the enter sound again.
		this.previousWithin = false;
	}

	private void stopWithin () {
		if( this.withinLoop != null ) {
			// Only a looping enter sound is stopped on exit; a one-shot sound is left to finish.
			if(this.withinLoop.audioItem.Loop != AudioItem.LoopMode.Off) {
				this.withinLoop.Stop();
			}
			this.withinLoop = null;
		}
	}

}
