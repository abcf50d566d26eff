/*
 * A command that preloads a sound, then plays it either following a transform or at that
 * transform's position, and waits while it plays. Skip stops the sound early, and the command then
 * waits until it reports it is no longer playing.
 */
using System.Collections;
using solnerex.core.commands;
using cardinal.src.audio.commands;
using cardinal.src.audio;
using UnityEngine;

public class PlaySFX : Command
{
	protected string sound;
	protected float delay;
	private PreloadAudio preload;
	private Transform soundLocation;
	private bool skipRequested = false;
	private bool soundFollowsTransform;

	public PlaySFX(string sound, bool soundFollowsTransform = false, Transform soundLocation = null)
	{
		this.sound = sound;
		this.soundFollowsTransform = soundFollowsTransform;
		this.soundLocation = soundLocation;
	}

	public void Skip()
	{
		skipRequested = true;
	}

	protected override IEnumerator execute()
	{
		preload = new PreloadAudio(sound);
		float startTime = Time.time;
		foreach (var step in preload)
			yield return step;

		if (delay > 0f)
		{
			if ((Time.time - startTime) < delay)
				yield return null;
		}

		AudioObject soundItem = null;
		// With soundFollowsTransform set or no location given, the transform overload is used,
		// with a null transform in the second case. Only a given location that should not be
		// followed plays at a fixed point.
		if (soundFollowsTransform || soundLocation == null)
		{
			soundItem = AudioUtil.Play(sound, soundLocation);
		}
		else
		{
			soundItem = AudioUtil.Play(sound, soundLocation.position);
		}

		// When playback returns no object, the command ends at once.
		if (soundItem == null)
			yield break;

		AudioItem item = soundItem.audioItem;
		AudioCategory cat = item.category;

		while (!skipRequested && isPlaying(soundItem))
			yield return null;

		if (skipRequested && isPlaying(soundItem))
		{
			soundItem.Stop();
		}

		while (isPlaying(soundItem))
			yield return null;
	}

	private bool isPlaying(AudioObject item)
	{
		// A null audio object counts as not playing.
		return (item != null) ? item.IsPlaying() : false;
	}
}
