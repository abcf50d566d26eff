/*
 * Wraps the video preference model as a versioned data component and forwards windowed mode,
 * quality and resolution reads and writes to it. Version adds the model's version to the base one,
 * so a change in either raises it.
 */
using UnityEngine;
using hydra.enums;
using solnerex.core.data.composition;

public class VideoSettingsData : VersionedDataComponent
{
	private readonly VideoPreferencesModel VideoPrefs;

	public VideoSettingsData(VideoPreferencesModel VideoPrefs)
	{
		this.VideoPrefs = VideoPrefs;
	}
	
	public bool Windowed
	{
		get
		{
			return VideoPrefs.Windowed;
		}
		set
		{
			VideoPrefs.Windowed = value;
		}
	}
	
	public QualitySetting Quality
	{
		get
		{
			return VideoPrefs.Quality;
		}
		set
		{
			VideoPrefs.Quality = value;
		}
	}
	
	public ScreenResolution Resolution
	{
		get
		{
			return VideoPrefs.Resolution;
		}
		set
		{
			VideoPrefs.Resolution = value;
		}
	}
	
	public override ulong Version
	{
		get
		{
			return base.Version + VideoPrefs.Version;
		}
	}
}
