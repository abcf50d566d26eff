/*
 * Holds the screen and quality video settings as an editable model. Setters change values without
 * persisting, Apply pushes the current values to the display and quality systems, Save persists
 * them and Revert discards edits. The component builds the model from the stored preferences on
 * Start and applies it once, so Model is null before Start runs.
 */
using solnerex.core;
using solnerex.core.settings;
using solnerex.core.video;
using solnerex.core.video.settings;
using hydra.enums;

using UnityEngine;

using zen.src.preferences;
using solnerex.core.settings.playerPrefs.definitions;
using solnerex.core.settings.playerPrefs;

/// <summary>
/// Actual configurable values for video preferences
/// </summary>
public class VideoPreferencesModel : IVersionedModel {
	private readonly IWritableSetting<ScreenSettings> screen;
	private readonly IWritableSetting<QualitySetting> quality;

	public VideoPreferencesModel(IWritableSetting<ScreenSettings> screen, IWritableSetting<QualitySetting> quality) {
		this.screen = screen;
		this.quality = quality;
	}

	public VideoPreferencesModel(): this(Prefs.Screen.Get(), Prefs.Quality.Get()){}


	public bool Windowed {
		get { return screen.Get().IsWindowed; }
		set {
			// Screen data is read, changed and written back as a whole, and the comparison skips
			// the write when nothing differs.
			if(screen.Get().IsWindowed != value) {
				var data = screen.Get();
				data.IsWindowed = value;
				screen.SetWithoutSave(data);
			}
		}
	}

	public ScreenResolution Resolution {
		get { return screen.Get().Resolution; }
		set {
			if(screen.Get().Resolution != value) {
				var data = screen.Get();
				data.Resolution = value;
				screen.SetWithoutSave(data);
			}
		}
	}

	public QualitySetting Quality {
		get { return quality.Get(); }
		// Unlike the screen properties, quality is written even when unchanged.
		set { quality.SetWithoutSave(value); }
	}

	public void Revert() {
		screen.Revert();
		quality.Revert();
	}

	public void Apply() {
		ScreenResolutionUtil.Apply(screen.Get());
		ZenQualityUtil.Apply(quality.Get());
	}

	public void Save() {
		screen.Save();
		quality.Save();
	}

	public ulong Version {
		get { return screen.Version + quality.Version; }
	}
}

/// <summary>
/// Default video preferences for launch in Zen
/// </summary>
public class VideoPreferences : MonoBehaviour {
	public VideoPreferencesModel Model { get; private set; }

	void Start() {
		Model = new VideoPreferencesModel();
		// Apply graphics settings once on launch.
		Apply();
	}

	public void Apply() {
		Model.Apply();
	}
}
