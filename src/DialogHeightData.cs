/*
 * Stores a dialog height in a versioned property, and changes to that property mark this component
 * dirty.
 */
using solnerex.core.data.composition;

public class DialogHeightData : VersionedDataComponent {
	//Constructor
	public DialogHeightData(float height) { this._Height = new VersionedProperty<float>(markDirty, height); }

	//Properties
	readonly VersionedProperty<float> _Height;
	public float Height { get { return _Height.Value; } set { _Height.Value = value; } }
}
