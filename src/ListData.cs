/*
 * Base data for a versioned list of items. Version adds the list's version, so changes to the
 * items change it too.
 */
using System;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;

public class ListData : VersionedDataComponent {
	public readonly IVersionedList Items;
	public ListData(IVersionedList items) {
		if (Items == null) { new ArgumentNullException(); }
		this.Items = items;
	}
	public override ulong Version {	get { return base.Version + Items.Version; } }
}
