/*
 * Activates the configured object only while the subscribed InPlayData value is true; the object
 * starts inactive in Awake.
 */
using UnityEngine;

using cardinal.match.data;
using hydra.match.data;

public class ShowIffInPlay : VersionedSubscriber<InPlayData> {
    [SerializeField]
    private GameObject hiddenObject;

    private void Awake() {
        this.hiddenObject.SetActive(false);
    }

    protected override void dirtyUpdate() {
        this.hiddenObject.SetActive(this.model.Value == true);
    }
}
