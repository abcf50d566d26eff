/*
 * Mirrors whether the subscribed EntityComponent has no children into the Animator's Empty bool on
 * each dirtyUpdate.
 */
using UnityEngine;
using solnerex.core;
using solnerex.core.match;

namespace zen.src.match.monobehaviours {
  [RequireComponent(typeof(Animator))]
  public class MecanimPileEmptyRenderer : VersionedSubscriber<EntityComponent> {

    private Animator animator = null;

    void Awake() {
      animator = GetComponent<Animator>();
    }

    protected override void dirtyUpdate() {
      animator.SetBool("Empty", Model.Children.IsEmpty());
    }
  }
}
