/*
 * A command that plays a sound effect after an optional delay and ducks music through
 * HydraAudioController, using the ducking configuration of the sound's category. It waits until
 * the sound ends or Skip is called, then unducks unless StayDucked is set. Skip fades the sound
 * out over 0.2 s, and the command still waits for the sound to stop and for the duck coroutine to
 * finish before unducking.
 */
using System.Collections;
using cardinal.src.audio;
using solnerex.core;
using solnerex.core.audio;
using solnerex.core.commands;
using UnityEngine;
using AudioUtil = cardinal.src.audio.AudioUtil;

public class PlaySFXWithDucking : Command {

  protected string sound;
  protected bool stayDucked;
  /// <summary>
  /// Stays 0 unless a subclass changes it.
  /// </summary>
  protected float delay = 0;
  private bool skipRequested = false;

  public PlaySFXWithDucking(string sound, bool stayDucked = false) {
    this.sound = sound;
    StayDucked = stayDucked;
  }

  public bool StayDucked {
    get {
      return stayDucked ;
    }

    set {
      stayDucked = value;
    }
  }

  public void Skip(){
    skipRequested = true;
  }

  protected override IEnumerator execute() {
    var hydraAudioController = Finder.FindOrThrow<HydraAudioController>();

    yield return new WaitForSeconds(delay);

    var playSoundObject = AudioUtil.Play(sound, parent);

    // If no sound object is returned, the command ends at once without ducking.
    if (playSoundObject)
    {
      var item = playSoundObject.audioItem;
      var category = item.category;
      var container = category.audioController.gameObject;
      var ducking = container.GetComponent<AudioCategoryDuckingDictionary>();
      // The configuration is looked up by the sound object's category, in the
      // AudioCategoryDuckingDictionary on the AudioController's game object.
      var configuration = ducking.GetConfiguration(playSoundObject.category);
      var ducker = hydraAudioController.Duck(configuration.DuckPercent, configuration.DuckDownDuration);

      while (!skipRequested && isPlaying(playSoundObject)) {
        yield return null;
      }

      if(skipRequested && isPlaying(playSoundObject)){
        playSoundObject.FadeOut(0.2f);
      }

      while (isPlaying(playSoundObject)) {
        yield return null;
      }

      // Waiting for the duck coroutine keeps Unduck from starting while the multiplier is still
      // going down.
      yield return ducker;

      if (!StayDucked)
      {
        yield return hydraAudioController.Unduck(configuration.DuckUpDuration);
      }
    }
  }

  bool isPlaying(AudioObject item) {
    // A null object counts as not playing.
    return item != null && item.IsPlaying();
  }

  /// <summary>
  /// The transform the sound plays on; null plays it unparented.
  /// </summary>
  protected Transform parent;

  public PlaySFXWithDucking(string sound, Transform parent) : this(sound) {
    this.parent = parent;
  }
}
