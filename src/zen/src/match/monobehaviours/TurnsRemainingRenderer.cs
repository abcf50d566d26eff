/*
 * Shows PlayerData.TurnsRemaining on a Text, left blank at zero or below, and fires the Show
 * trigger whenever the value changes.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.match;
using UnityEngine.UI;
using zen.data;

namespace zen.src.match.monobehaviours {
  public class TurnsRemainingRenderer : VersionedSubscriber<PlayerData> {
    [SerializeField]
    private Text label = null;
    /// <summary>
    /// Starts at 0, so an initial value of 0 fires no Show.
    /// </summary>
    private int previousTurnsRemaining = 0;

    [SerializeField]
    private Animator animator = null;

    protected override void dirtyUpdate()
    {
      int turnsRemaining = Model.TurnsRemaining;

      if(turnsRemaining != previousTurnsRemaining) {
        label.text = turnsRemaining <= 0 ? "" : turnsRemaining.ToString();

        animator.SetTrigger("Show");
      }

      previousTurnsRemaining = turnsRemaining;
    }
  }
}
