/*
 * Delays destruction until the child SimplePersistedEffectAnimator has finished its Hide
 * coroutine. If that animator is missing, an error is logged and destruction happens at once.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.persistedEffects;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.match.persistedEffects {
  public class AnimatedPersistedEffect : PersistedEffect {
    public override void SignalDestroy() {
      StartCoroutine(animateThenDestroy());
    }

    IEnumerator animateThenDestroy() {
      var animator = GetComponentInChildren<SimplePersistedEffectAnimator>();
      if (animator == null) {
        Debug.LogErrorFormat(this, "AnimatedPersistedEffect does not have a SimplePersistedEffectAnimator");
      } else {
        yield return animator.Hide();
      }
      base.SignalDestroy();
    }
  }
}
