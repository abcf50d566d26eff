/*
 * Waits for a set delay, plays a sound, then watches it so that Stop can cut it short. The
 * coroutine starts once in Start, or on each OnEnable when playOnEnable is set.
 */
using UnityEngine;
using System.Collections;

using solnerex.core.audio;

public class PlayAudioSoundWithDelay : MonoBehaviour {

	[SerializeField] private string soundName = null;
	[SerializeField] private float delay = 0f;
	[SerializeField] private bool playOnEnable = false;

	private bool stopRequested = false;

	private void Start () {
		if(!this.playOnEnable) {
			StartCoroutine(this.play());
		}
	}

	private void OnEnable () {
		if(this.playOnEnable) {
			StartCoroutine(this.play());
		}
	}

	private IEnumerator play() {
		// Each run clears the flag, so a Stop made before a restart does not cancel the new run.
		stopRequested = false;
		var start = Time.time;
		// With a delay of 0 the loop is skipped and the sound plays in the same frame; with 1.5 it
		// yields frames until Time.time passes start + 1.5.
		while(this.delay > 0f && Time.time < start + this.delay && !this.stopRequested) {
			yield return null;
		}
		AudioObject instance = null;
		if(!this.stopRequested) {
			instance = AudioUtil.Play(this.soundName, null);
		}

		while(instance != null && instance.IsPlaying()) {
			yield return null;
			if(this.stopRequested) {
				instance.Stop();
				instance = null;
			}
		}

		yield break;
	}

	public void Stop() {
		this.stopRequested = true;
	}
}
