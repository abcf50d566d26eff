/*
 * Mirrors the model's Presenting flag into an Animator bool named by param on each dirty update.
 * event_dropComplete returns the model to idle, and is skipped when no model is bound.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.rendererManagement.configData;
using cardinal.match.data;

namespace cardinal.match {
  [RequireComponent(typeof(Animator))]
  public class PlayerRingTutorialController : VersionedSubscriber<PlayerRingTutorialData> {
    private int paramHash;
    private Animator animator;

    [SerializeField]
    private string param = "Tutorial";

    protected override void start() {
      this.paramHash = Animator.StringToHash(this.param);
      this.animator = GetComponent<Animator>();
    }

    protected override void dirtyUpdate() {
      this.animator.SetBool(paramHash, this.model.Presenting);
    }

    void event_dropComplete() {
      if(this.model != null) {
        this.model.Idle();
      }
    }
  }
}
