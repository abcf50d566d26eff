/*
 * Applies the audio preferences to AudioController category volumes and scales music by a duck
 * multiplier. Update pushes volumes again only when the model's Version or the multiplier has
 * changed since the last push. Music categories get volume times multiplier, or 0 when muted. SFX
 * categories get their volume, or 0, with no ducking. Duck and Unduck start coroutines that move
 * the multiplier over time.
 */
using System;
using System.Collections;
using solnerex.core;
using solnerex.core.audio;
using solnerex.core.data.providers;
using solnerex.core.settings;
using UnityEngine;

[RequireComponent(typeof(AudioController))]
public class HydraAudioController : DataProvider {
  public AudioPreferencesModel Model { get; private set; }

  [SerializeField]
  string[] musicCategories = new string[] { "Music", "2DAmbience"};
  [SerializeField]
  string[] sfxCategories = new string[] { "UI", "WinLoseLevelUpChallenge" };

  float duckMultiplier = 1;
  /// <summary>
  /// Starts as null, so it differs from the multiplier of 1 and the first Update always applies
  /// volumes.
  /// </summary>
  float? cachedDuck = null;

  ulong cached = 0;

  void Start() {
    Model = new AudioPreferencesModel();
  }

  void Update() {
    if (cached == Model.Version && cachedDuck == duckMultiplier) {
      return;
    }
    cachedDuck = duckMultiplier;
    cached = Model.Version;
    dirtyUpdate();
  }

  public Coroutine Duck (float duckPercent, float duration)
  {
    // Duck always starts from 1 rather than from the current multiplier. For example, Duck(0.3,
    // 0.5) moves 1 to 0.3 over half a second.
    return StartCoroutine(duck(1, Mathf.Clamp01(duckPercent), duration));
  }

  public Coroutine Unduck(float duration)
  {
    // Unduck starts from the current multiplier and ends at 1.
    return StartCoroutine(duck(duckMultiplier, 1, duration));
  }

  IEnumerator duck(float start, float end, float duration) {
    var goDown = end < start;

    // Only bother lerping if the duration is valid.
    if (duration > 0 && start != end) {
      var startTime = Time.time;

      while(Time.time < startTime + duration)
      {
         var corr = Mathf.Lerp(start, end, (Time.time - startTime) / duration);
         // The multiplier is overwritten only when the lerped value lies further in this run's
         // direction. An overlapping duck that is already lower on the way down, or higher on the
         // way up, is therefore not pulled back mid-lerp.
         if ((goDown && corr < duckMultiplier || !goDown && corr > duckMultiplier)){
          duckMultiplier = Mathf.Lerp(start, end, (Time.time - startTime) / duration);
         }
         yield return null;
      }
    }
    // Every run ends by setting the multiplier to end, including when the duration is zero or
    // start equals end.
    duckMultiplier = end;
  }

  void dirtyUpdate() {
    foreach (var musicCategory in musicCategories)
    {
      AudioController.SetCategoryVolume(musicCategory, !Model.MusicMuted ? Model.MusicVolume * duckMultiplier : 0);
    }
    foreach (var sfxCategory in sfxCategories)
    {
      AudioController.SetCategoryVolume(sfxCategory, !Model.SFXMuted ? Model.SFXVolume : 0);
    }
  }
}
