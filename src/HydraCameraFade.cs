/*
 * Covers or uncovers every camera that has a FadableCamera component with black, either instantly
 * or as a half-second fade. The last known state is kept in currentFade so that IsBlack can report
 * it.
 */
using System.Linq;
using solnerex.core.commands;
using solnerex.core.ui.camera;
using solnerex.core.ui.camera.commands;
using UnityEngine;

public static partial class HydraCameraFade
{
  static float currentFade = 0f;

  const float DEFAULT_FADE_SECONDS = 0.5f;

  public static Command GetFadeToBlack()
  {
    // The iterator body runs only when the command executes, so the cameras are gathered then and
    // not when the command is created.
    return new ExecuteEnumerator(defaultFade(true));
  }

  public static Command GetFadeFromBlack()
  {
    return new ExecuteEnumerator(defaultFade(false));
  }

  public static bool IsBlack()
  {
    return currentFade == 1f;
  }

  public static void JumpToBlack()
  {
    jumpTo(true);
  }

  public static void JumpFromBlack()
  {
    jumpTo(false);
  }

  private static void jumpTo(bool toCover)
  {
    var fadableCameras = Camera.allCameras
      .Select( camera => camera.GetComponent<FadableCamera>() )
      .Where( fader => fader != null );

      foreach(var fadableCamera in fadableCameras)
      {
        fadableCamera.CoverColor = Color.black;
        fadableCamera.CoverPercent = toCover ? 1 : 0;
        // This is set inside the loop, so with no fadable camera the recorded state stays as it
        // was, and IsBlack turns true only after a jump to black that found a camera.
        currentFade = toCover ? 1 : 0;
      }
  }

  /// <summary>
  /// Fades every camera that has a FadableCamera into or out of black over the default time.
  /// </summary>
  private static System.Collections.IEnumerator defaultFade(bool toCover)
  {
    var fadableCameras = Camera.allCameras
      .Select( camera => camera.GetComponent<FadableCamera>() )
      .Where( fader => fader != null );
    yield return new CameraFade(fadableCameras, Color.black, toCover ? 0 : 1, toCover ? 1 : 0, DEFAULT_FADE_SECONDS, Mathf.Lerp);
    // This is reset only once the fade from black has finished; a fade to black leaves currentFade
    // unchanged.
    if (!toCover)
      currentFade = 0;
  }

}
