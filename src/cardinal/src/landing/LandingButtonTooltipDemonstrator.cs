using System.Collections;
using UnityEngine;
using solnerex.core;
using solnerex.core.input;
using solnerex.core.ui.ugui.tooltips;
using cardinal.preferences;

namespace cardinal.src.landing
{
  /// <summary>
  /// Shows the landing buttons' tooltips one after another, once per account: it acts as a
  /// tooltip press processor, so the tooltip area above it shows each button's tooltip as if it
  /// were hovered. A press moves on to the next one.
  /// </summary>
  public class LandingButtonTooltipDemonstrator : MonoBehaviour, ITooltipPressProcessor
  {
    [SerializeField]
    private TooltipSource[] buttonTooltips = new TooltipSource[0];
    [SerializeField]
    private float secondsPerTooltip = 3f;

    private ITooltipSource current;
    private float shownAt;
    private ulong version = 1;

    public float TooltipAge { get { return current == null ? 0f : Time.time - shownAt; } }
    public bool TooltipIsTouch { get { return false; } }
    public ITooltipSource CurrentTooltip { get { return current; } }
    public ulong Version { get { return version; } }

    public IEnumerator ShowTooltips()
    {
      if (!Prefs.ShowLandingButtonTooltips)
        yield break;

      var input = InputManager.Find();
      foreach (var source in buttonTooltips)
      {
        if (source == null || !source.isActiveAndEnabled)
          continue;
        current = source;
        shownAt = Time.time;
        // The press that shows one tooltip must not also skip it.
        yield return null;
        // The version rises every frame so the activator sees the age grow past its delay.
        while (Time.time - shownAt < secondsPerTooltip && !input.AnyPressStarted)
        {
          version++;
          yield return null;
        }
      }
      current = null;
      version++;
      Prefs.ShowLandingButtonTooltips.Set(false);
    }
  }
}
