/*
 * Deactivates the configured object while the subscribed InPlayData value is true and activates it
 * otherwise; the object starts active in Awake.
 */
using UnityEngine;

using cardinal.match.data;
using hydra.match.data;

public class HideIffInPlay : VersionedSubscriber<InPlayData> {
    [SerializeField]
    private GameObject shownObject;

    private void Awake() {
        this.shownObject.SetActive(true);
    }

    protected override void dirtyUpdate() {
        this.shownObject.SetActive(!(this.model.Value == true));
    }
}
