/*
 * A command that plays a named voiceover. If the name is not a valid audio ID it falls back to the
 * PLACEHOLDER ID, and if neither exists it waits three seconds. Otherwise it preloads the clip,
 * waits for the preload, and plays the clip through PlaySFXWithDucking on the given transform.
 * Skip is forwarded to that command once, and the preload is released after playback completes.
 */
using cardinal.src.audio.commands;
using solnerex.core.commands;
using System.Collections;
using UnityEngine;

public sealed class PlayVoiceover : Command {
  private readonly string name;
  const string PLACEHOLDER = "PlaceholderFallback";

  bool skipRequested = false;
  /// <summary>
  /// Ensures Skip reaches the inner command only once.
  /// </summary>
  bool skipping = false;

  public PlayVoiceover(string name) => this.name = name;

  /// <summary>
  /// As above, playing the voiceover on transform.
  /// </summary>
  public PlayVoiceover(string name, Transform transform) : this(name) => this.transform = transform;

  private readonly Transform transform;

  public void Skip()
  {
      skipRequested = true;
  }

  protected override IEnumerator execute() {
    string cur;
    bool found;

    cur = name;
    found = AudioController.IsValidAudioID(cur);
    if (!found)
    {
      if (!found)
      {
        cur = PLACEHOLDER;
        found = AudioController.IsValidAudioID(cur);
        if (found)
        {
          Debug.LogError(string.Format("Cound not find voicover {0}, using placeholder.", name));
        }
      }
    }

    if (!found)
    {
      Debug.LogError(string.Format("Cound not find voicover {0} and can't find placeholder {1}. Using arbitrary delay.", cur, PLACEHOLDER));
      // A fixed three-second wait, so anything waiting on this command still sees a delay.
      yield return new WaitForSeconds(3);
      yield break;
    }

    var preload = new PreloadAudio(cur);
    CommandUtil.Execute(preload);
    while (!preload.Completed) {
      yield return null;
    }

    var dwoc = new PlaySFXWithDucking(cur, transform);
    CommandUtil.Execute(dwoc);

    while (!dwoc.Completed) {

      if (skipRequested && !skipping){
        skipping = true;
        dwoc.Skip();
      }

      yield return null;
    }
    // The preload is held until the ducked playback command has completed.
    preload.Release();
  }
}
