/*
 * Exposes the audio preference model as a versioned data component for use in a data composition;
 * each property reads and writes straight through to the wrapped model, and no value is stored
 * here.
 */
using UnityEngine;
using solnerex.core.data.composition;

public class AudioSettingsData : VersionedDataComponent
{
	private readonly AudioPreferencesModel audioPrefs;

	public AudioSettingsData(AudioPreferencesModel audioPrefs)
	{
		this.audioPrefs = audioPrefs;
	}
	
	public float MusicVolume
	{
		get
		{
			return audioPrefs.MusicVolume;
		}
		set
		{
			audioPrefs.MusicVolume = value;
		}
	}
	
	public bool MusicMuted
	{
		get
		{
			return audioPrefs.MusicMuted;
		}
		set
		{
			audioPrefs.MusicMuted = value;
		}
	}
	
	public float SFXVolume
	{
		get
		{
			return audioPrefs.SFXVolume;
		}
		set
		{
			audioPrefs.SFXVolume = value;
		}
	}
	
	public bool SFXMuted
	{
		get
		{
			return audioPrefs.SFXMuted;
		}
		set
		{
			audioPrefs.SFXMuted = value;
		}
	}
	
	public bool PlaySoundInBackground
	{
		get
		{
			return audioPrefs.PlaySoundInBackground;
		}
		set
		{
			audioPrefs.PlaySoundInBackground = value;
		}
	}
	
	public override ulong Version
	{
		// Adds the model's version to the base version, so a change counted by either one raises
		// the reported value.
		get
		{
			return base.Version + audioPrefs.Version;
		}
	}
}
