/*
 * Keeps a ListSelectData selection in step with an ItemList. When the list initializes, only the
 * model's item is selected, and on each update the list's selections are written back to the
 * model.
 */
using solnerex.core.layout.itemlist;
using UnityEngine;

[RequireComponent(typeof(ItemList))]
public class ItemListSelectRender : ListDataSubscriber<ListSelectData> {
	protected override void initializeList() {
		base.initializeList();
		list.Selection.Clear();
		if (model.SelectedItem != null && !list.Selection.IsSelected(model.SelectedItem)) {
			list.Selection.ToggleSelection(model.SelectedItem);
		}
	}

	protected override void update() {
		base.update();
		if (model != null) {
			model.SetSelection(list.Selection.GetSelections());
		}
	}
}
