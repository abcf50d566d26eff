/*
 * Drives an Animator from an EntityComponent's child count: Visible is true only with no children,
 * and ShowImmediate fires when the model changes while children exist.
 */
using UnityEngine;
using solnerex.core.match;

[RequireComponent(typeof(Animator))]
public class LanternCircleRenderer : VersionedSubscriber<EntityComponent> {
  private Animator animator = null;

  void Awake() {
    animator = GetComponent<Animator>();
  }

  protected override void modelChanged() {
    if(model.Children.Count != 0) {
      animator.SetTrigger("ShowImmediate");
    }
  }

  protected override void dirtyUpdate() {
    animator.SetBool("Visible", model.Children.Count == 0);
  }
}
