/*
 * Shows or hides a turn indicator depending on whether the playmat's active player owns the
 * subscribed EntityComponent. start hides it and runs WaitForInitialize, which polls ZenMatchData
 * until initialized and then caches PlaymatActivePlayer. Each update compares that object's
 * Version with the last one seen and re-drives the display on a change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.commands;
using zen.match;
using zen.data;
using cardinal.match.data;

namespace zen.src.match.monobehaviours.renderers {
  public class PlayersTurnRenderer : Subscriber<EntityComponent> {

    [SerializeField]
    private Animator display = null;

    private PlaymatActivePlayer activePlayer = null;
    /// <summary>
    /// Starts at 0, so the first update after initialization re-drives the display whenever the
    /// cached Version differs from 0.
    /// </summary>
    private ulong ActivePlayerVersion;

    public bool Visiblity {
      get {
        return display.GetBool("Active");
      }
      set {
        // Stopping earlier coroutines keeps an older SetAnimatorActive from disabling the Animator
        // in the middle of a newer change.
        StopAllCoroutines();
        StartCoroutine(SetAnimatorActive(value));
      }
    }

    public void ToggleVisibility() {
      Visiblity = !Visiblity;
    }

    protected override void start() {
      base.start();
      StartCoroutine(SetAnimatorActive(false));
      CommandUtil.Execute(WaitForInitialize());
    }

    private IEnumerator WaitForInitialize() {
      var matchData = Finder.FindOrThrow<ZenMatchData>();
      while(!matchData.Initialized) { yield return null; }
      activePlayer = matchData.Entities.Playmat.GetOne<PlaymatActivePlayer>();
    }

    protected override void update() {
      base.update();
      if(activePlayer != null && model != null) {
        if(activePlayer.Version != ActivePlayerVersion) {
          StopAllCoroutines();
          StartCoroutine(SetAnimatorActive(activePlayer.ActivePlayer == Model.OwningPlayerID));
          ActivePlayerVersion = activePlayer.Version;
        }
      }
    }

    /// <summary>
    /// The Animator is enabled only long enough to play the change, then disabled after three
    /// seconds, which leaves it on its current pose.
    /// </summary>
    private IEnumerator SetAnimatorActive(bool active) {
      display.enabled = true;
      display.SetBool("Active", active);
      yield return new WaitForSeconds(3f);
      display.enabled = false;
    }
  }
}
