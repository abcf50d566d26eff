/*
 * Preloads a named sound, waits out both the delay and the preload, then plays the sound and keeps
 * the command running until playback stops. An interrupt stops playback early. Both paths release
 * the preload handle, and a null or empty name makes the command finish at once.
 */
using System;
using System.Collections;
using cardinal.src.audio;
using solnerex.core.commands;
using solnerex.core.audio;
using UnityEngine;

namespace cardinal.src.audio.commands
{
	public class PlaySoundWithDelay : Command, IReceivesInterrupt
	{
		private readonly string sound;
		private readonly float delay;
		private PreloadAudio preload = null;
		private AudioObject activeSound = null;

		public PlaySoundWithDelay(string sound, float delay)
		{
			this.sound = sound;
			this.delay = delay;
		}
		
		protected override IEnumerator execute()
		{
			if (!String.IsNullOrEmpty(sound))
			{
				preload = new PreloadAudio(sound);
				CommandUtil.Execute(preload);
				// The preload starts before the delay, so the two overlap: with a 2 second delay
				// and a 0.5 second load, the sound still starts at about 2 seconds.
				if (delay > 0)
				{
					yield return new WaitForSeconds(delay);
				}
				while (!preload.Completed)
				{
					yield return null;
				}
				activeSound = AudioUtil.Play(sound);
				while (isPlaying)
				{
					yield return null;
				}
				release();
			}
		}

		private bool isPlaying { get { return activeSound != null && activeSound.IsPlaying(); } }

		void IReceivesInterrupt.Interrupted()
		{
			if (isPlaying)
			{
				activeSound.Stop();
				activeSound = null;
			}
			release();
		}

		private void release()
		{
			if (preload != null)
			{
				preload.Release();
				preload = null;
			}
		}
	}
}
