/*
 * Turns the attached raycaster off while the drag provider reports a drag and back on otherwise,
 * rechecked on each dirty update.
 */
using solnerex.core;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(BaseRaycaster))]
public class RaycasterDragDisable : VersionedItemRenderer<DragProvider> {
    private BaseRaycaster raycaster;

	private void Awake () {
        raycaster = GetComponent<BaseRaycaster>();
        Data = DragProvider.Find();
	}

    protected override void dirtyUpdate() {
        raycaster.enabled = !Data.IsDragging;
    }
}
