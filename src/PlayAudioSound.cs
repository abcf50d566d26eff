/*
 * Plays the named sound on demand and keeps its handle, so Stop can halt it; Stop clears the
 * handle in every case.
 */
using UnityEngine;

using solnerex.core.audio;

	public class PlayAudioSound : MonoBehaviour {
		[SerializeField]
		private string SoundName = null;

		private AudioObject playingSound = null;

		public void Play() {
			playingSound = AudioController.Play(SoundName);
		}

		public void Stop() {
			if( playingSound != null && playingSound.IsPlaying() ) {
				playingSound.Stop();
			}
			playingSound = null;
		}

	}
