/*
 * Enables the attached collider only while the subscribed indicator's MatchHint is anything other
 * than NONE; the collider starts disabled in Awake.
 */
using UnityEngine;

using cardinal.match.data;
using cardinal.match.selection;

public class ColliderOffIfNotHinted : VersionedSubscriber<MatchIndicatorData> {
    private Collider attachedCollider;

    private void Awake() {
        this.attachedCollider = this.GetComponent<Collider>();
        this.attachedCollider.enabled = false;
    }

    protected override void dirtyUpdate() {
        this.attachedCollider.enabled = this.model.MatchHint != MatchHint.NONE;
    }
}
