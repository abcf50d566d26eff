/*
 * Waits once for the ShowProphecyStinger signal, then calls Surge on the match prompts.
 */
using System.Collections;
using cardinal.src.match.animations;
using solnerex.core;
using solnerex.core.animation;
using UnityEngine;

namespace cardinal.src.match.renderAnimator.modules {
  [RequireComponent(typeof(AnimationSignal))]
  public class StingerDisplayModule : MonoBehaviour {
    IEnumerator Start() {
      yield return GetComponent<AnimationSignal>().WaitForSignal("ShowProphecyStinger");

      var prompts = Finder.FindOrThrow<MatchPrompts>();
      prompts.Surge();
    }
  }
}
