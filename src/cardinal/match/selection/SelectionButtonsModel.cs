/*
 * Holds whether each of the cancel, confirm and pass buttons is allowed, each button's label, and
 * whether the server suggested passing, all as one versioned model. Every value lives in a
 * VersionedProperty whose callback calls markDirty, so renderers can watch the model's version.
 * Through ISelectionPermissions, the Allow flags are what OfferLogic checks before Cancel, Confirm
 * and Pass.
 */
namespace cardinal.match.selection
{
	/// <summary>
	/// The non-generic form, with SelectionLabels as the label type.
	/// </summary>
	public class SelectionButtonsModel : SelectionButtonsModel<SelectionLabels> { }

	/// <summary>A versioned model that has values for each button that a render should display to the player.</summary>
	public abstract class SelectionButtonsModel<T> : VersionedModel, ISelectionPermissions
	{
		private readonly VersionedProperty<bool> _AllowCancel;
		private readonly VersionedProperty<T> _CancelLabel;
		private readonly VersionedProperty<bool> _AllowConfirm;
		private readonly VersionedProperty<T> _ConfirmLabel;
		private readonly VersionedProperty<bool> _AllowPass;
		private readonly VersionedProperty<T> _PassLabel;
		private readonly VersionedProperty<bool> _ServerSuggestedPass;

		public SelectionButtonsModel()
		{
			// Every property gets the same callback, so a change to any of them marks the whole
			// model dirty.
			_AllowCancel  = new VersionedProperty<bool>(() => markDirty());
			_CancelLabel  = new VersionedProperty<T>(() => markDirty());

			_AllowConfirm = new VersionedProperty<bool>(() => markDirty());
			_ConfirmLabel = new VersionedProperty<T>(() => markDirty());

			_AllowPass    = new VersionedProperty<bool>(() => markDirty());
			_PassLabel    = new VersionedProperty<T>(() => markDirty());

			_ServerSuggestedPass = new VersionedProperty<bool>(() => markDirty());
		}

		public bool AllowCancel
		{
			get { return _AllowCancel.Value; }
			set { _AllowCancel.Value = value; }
		}

		public T CancelLabel
		{
			get { return _CancelLabel.Value; }
			set { _CancelLabel.Value = value; }
		}

		public bool AllowConfirm
		{
			get { return _AllowConfirm.Value; }
			set { _AllowConfirm.Value = value; }
		}

		public T ConfirmLabel
		{
			get { return _ConfirmLabel.Value; }
			set { _ConfirmLabel.Value = value; }
		}

		public bool AllowPass
		{
			get { return _AllowPass.Value; }
			set { _AllowPass.Value = value; }
		}

		public T PassLabel
		{
			get { return _PassLabel.Value; }
			set { _PassLabel.Value = value; }
		}

		/// <summary>
		/// Set when the server marks passing as the suggested action.
		/// </summary>
		public bool ServerSuggestedPass
		{
			get { return _ServerSuggestedPass.Value; }
			set { _ServerSuggestedPass.Value = value; }
		}

		/// <summary>
		/// Clears every flag to false and every label to default(T), which is null for reference
		/// types. Subclasses can override it to clear more.
		/// </summary>
		public virtual void Reset()
		{
			AllowCancel   = false;
			AllowConfirm  = false;
			AllowPass     = false;
			ServerSuggestedPass = false;

			CancelLabel   = default(T);
			ConfirmLabel  = default(T);
			PassLabel     = default(T);
		}
	}
}
