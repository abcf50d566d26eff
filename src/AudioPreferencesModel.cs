/*
 * Keeps audio settings in two layers. Each setting has a persisted store and a nullable pending
 * value, and each getter returns the pending value when one exists, else the stored one. Setters
 * record a pending value only when it differs from storage or when one is already pending, and
 * volumes are clamped to 0–1 first. Save copies each non-null pending value into its store and
 * then clears all pending values through Revert, so callers can edit freely and then either commit
 * or discard. Version adds the stored settings' versions to the model's own, so anyone polling it
 * also sees changes made directly to storage.
 */
using solnerex.core;
using solnerex.core.settings;
using UnityEngine;
using zen.src.preferences;
using solnerex.core.settings.playerPrefs.definitions;

public class AudioPreferencesModel : VersionedModel {
  /// <summary>
  /// For each Temp/Stored pair, null means no edit is pending, and a non-null value overrides the
  /// stored one until Save or Revert.
  /// </summary>
  readonly VersionedProperty<float?> musicVolumeTemp;
  readonly IWritableSetting<float> musicVolumeStored;
  readonly VersionedProperty<bool?> musicMutedTemp;
  readonly IWritableSetting<bool> musicMutedStored;

  readonly VersionedProperty<float?> sfxVolumeTemp;
  readonly IWritableSetting<float> sfxVolumeStored;
  readonly VersionedProperty<bool?> sfxMutedTemp;
  readonly IWritableSetting<bool> sfxMutedStored;
  readonly VersionedProperty<bool?> playInBackgroundTemp;
  readonly IWritableSetting<bool> playInBackgroundStored;

  public AudioPreferencesModel() {
    musicVolumeStored = Prefs.MusicVolume.Get();
    // markDirty is given to each pending property so its changes can mark this model dirty.
    musicVolumeTemp = new VersionedProperty<float?>(markDirty);

    musicMutedStored = Prefs.MusicMuted.Get();
    musicMutedTemp = new VersionedProperty<bool?>(markDirty);

    sfxVolumeStored = Prefs.SFXVolume.Get();
    sfxVolumeTemp = new VersionedProperty<float?>(markDirty);

    sfxMutedStored = Prefs.SFXMuted.Get();
    sfxMutedTemp = new VersionedProperty<bool?>(markDirty);

    playInBackgroundStored = Prefs.PlaySoundInBackground.Get();
    playInBackgroundTemp = new VersionedProperty<bool?>(markDirty);
  }

  public float MusicVolume {
    get {
      var tmp = musicVolumeTemp.Value;
      return tmp != null ? (float)tmp : musicVolumeStored.Get();
    }
    set {
      // Clamping comes before the comparison, so with 1 stored, setting 1.5 becomes 1 and records
      // nothing.
      value = Mathf.Clamp01(value);
      // The setter returns early only when the value equals storage and nothing is pending. With
      // 0.5 stored, setting 0.8 and then 0.5 leaves a pending 0.5, and UnsavedChanges stays true.
      if (musicVolumeStored.Get() == value && musicVolumeTemp.Value == null) {
        return;
      }
      musicVolumeTemp.Value = value;
    }
  }

  public bool MusicMuted {
    get {
      var tmp = musicMutedTemp.Value;
      return tmp != null ? (bool)tmp : musicMutedStored.Get();
    }
    set {
      if (musicMutedStored.Get() == value && musicMutedTemp.Value == null) {
        return;
      }
      musicMutedTemp.Value = value;
    }
  }

  public float SFXVolume {
    get {
      var tmp = sfxVolumeTemp.Value;
      return tmp != null ? (float)tmp : sfxVolumeStored.Get();
    }
    set {
      value = Mathf.Clamp01(value);
      if (sfxVolumeStored.Get() == value && sfxVolumeTemp.Value == null) {
        return;
      }
      sfxVolumeTemp.Value = value;
    }
  }

  public bool SFXMuted {
    get {
      var tmp = sfxMutedTemp.Value;
      return tmp != null ? (bool)tmp : sfxMutedStored.Get();
    }
    set {
      if (sfxMutedStored.Get() == value && sfxMutedTemp.Value == null) {
        return;
      }
      sfxMutedTemp.Value = value;
    }
  }

  public bool PlaySoundInBackground {
    get {
      var tmp = playInBackgroundTemp.Value;
      return tmp != null ? (bool)tmp : playInBackgroundStored.Get();
    }
    set {
      if (playInBackgroundStored.Get() == value && playInBackgroundTemp.Value == null) {
        return;
      }
      playInBackgroundTemp.Value = value;
    }
  }

  /// <summary>
  /// Only settings with a pending value are written. Revert then clears every pending value, so the
  /// getters read the freshly stored values.
  /// </summary>
  public void Save() {
    if (musicVolumeTemp.Value != null) {
      musicVolumeStored.Set((float)musicVolumeTemp.Value);
    }
    if (musicMutedTemp.Value != null) {
      musicMutedStored.Set((bool)musicMutedTemp.Value);
    }
    if (sfxVolumeTemp.Value != null) {
      sfxVolumeStored.Set((float)sfxVolumeTemp.Value);
    }
    if (sfxMutedTemp.Value != null) {
      sfxMutedStored.Set((bool)sfxMutedTemp.Value);
    }
    if (playInBackgroundTemp.Value != null) {
      playInBackgroundStored.Set((bool)playInBackgroundTemp.Value);
    }
    Revert();
  }

  public void Revert() {
    musicVolumeTemp.Value = null;
    musicMutedTemp.Value = null;
    sfxVolumeTemp.Value = null;
    sfxMutedTemp.Value = null;
    playInBackgroundTemp.Value = null;
  }

  /// <summary>
  /// True when any pending value is set, even one equal to its stored value.
  /// </summary>
  public bool UnsavedChanges {
    get {
      return musicVolumeTemp.Value != null || musicMutedTemp.Value != null || sfxVolumeTemp.Value != null || sfxMutedTemp.Value != null || playInBackgroundTemp.Value != null;
    }
  }

  /// <summary>
  /// The sum of the model's own version and every stored setting's version, so a change in any of
  /// them gives a new value.
  /// </summary>
  public override ulong Version {
    get {
      return base.Version + musicVolumeStored.Version + musicMutedStored.Version + sfxVolumeStored.Version + sfxMutedStored.Version + playInBackgroundStored.Version;
    }
  }
}
