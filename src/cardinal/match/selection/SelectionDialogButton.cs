using solnerex.core.localization;

namespace cardinal.match.selection
{
	/// <summary>
	/// A dialog button that stands for one of the running selection's actions. It is enabled
	/// while the selection allows that action.
	/// </summary>
	public class SelectionDialogButton : SimpleDialogButtonModel
	{
		public enum Actions
		{
			Cancel,
			Confirm,
			Pass
		}

		public readonly Actions Action;
		private readonly HydraSelectionControl selection;

		public SelectionDialogButton(HydraSelectionControl selection, LocalizableText label, Actions action)
			: base(label, action == Actions.Confirm ? Flavors.DEFAULT : Flavors.Cancel)
		{
			this.selection = selection;
			this.Action = action;
		}

		public override bool Enabled
		{
			get
			{
				switch (Action)
				{
					case Actions.Cancel:
						return selection.Buttons.AllowCancel;
					case Actions.Confirm:
						return selection.Buttons.AllowConfirm;
					default:
						return selection.Buttons.AllowPass;
				}
			}
			// Enabled comes only from the selection, so setting it directly throws.
			set { throw new System.NotSupportedException(); }
		}
	}
}
