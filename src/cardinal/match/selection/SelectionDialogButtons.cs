namespace cardinal.match.selection
{
	/// <summary>
	/// The buttons of a dialog that acts for the running selection, in the order the dialog
	/// shows them, so the clicked index names the pressed button.
	/// </summary>
	public class SelectionDialogButtons : DialogButtonsData
	{
		public new readonly SelectionDialogButton[] Buttons;

		public SelectionDialogButtons(params SelectionDialogButton[] buttons) : base(buttons)
		{
			this.Buttons = buttons;
		}
	}
}
