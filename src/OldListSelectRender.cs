/*
 * Binds a ListSelectData to a VersionedListRenderer. A new model supplies the items and the
 * initial selection, and each update pushes the renderer's selection back to the model when its
 * version has changed.
 */
using UnityEngine;

[RequireComponent(typeof(VersionedListRenderer))]
public class OldListSelectRender : Subscriber<ListSelectData>{
	VersionedListRenderer list;
	ulong cachedSelected = 0;
	void Awake() {
		list = GetComponent<VersionedListRenderer>();
	}

	protected override void modelChanged() {
		list.Model = model.Items;
		if (model.SelectedItem == null) { list.Selected.Clear(); }
		else { list.Selected.Set(model.SelectedItem); }
		// Zeroing the cached version forces the next update to push the selection, unless the
		// selection version is also zero.
		cachedSelected = 0;
	}

	protected override void update() {
		base.update();
		if (model != null) {
			updateSelected();
		}
	}

	void updateSelected() {
		if (cachedSelected != list.Selected.Version) {
			cachedSelected = list.Selected.Version;
			model.SetSelection(list.Selected);
		}
	}
}
