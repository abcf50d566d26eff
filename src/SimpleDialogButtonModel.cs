/*
 * Versioned model of a dialog button, with a fixed localized label, a flavor chosen at
 * construction and an Enabled flag. A null label becomes an empty LocalizedString. Version adds
 * the label's version, so both label changes and Enabled toggles show up in it.
 */
using System;
using solnerex.core.localization;
using solnerex.core;

public class SimpleDialogButtonModel : VersionedModel {
	public enum Flavors {
		DEFAULT,
		Cancel,
		Play,
		Faustian
	}
	
	#region Members
	public readonly Flavors SelectedFlavor;

	readonly LocalizedString _Label;
	bool enabled = false;
	#endregion

	#region Constructor
	public SimpleDialogButtonModel(LocalizedString label = null, Flavors flavorOverride = Flavors.DEFAULT, bool enabled = true) {
		this._Label = label ?? new LocalizedString();
		this.enabled = enabled;
		this.SelectedFlavor = flavorOverride;
	}
	#endregion

	public LocalizedString Label { get { return _Label; } }
	public virtual bool Enabled {
		get { return enabled; }
		set { if (enabled != value) { enabled = value; markDirty(); } }
	}
	public override ulong Version { get { return base.Version + Label.Version; } }
}
