namespace solnerex.core.selection.selectionNodeCommands
{
	/// <summary>
	/// Command that helps manage the currentCommand for SelectionNodeCommandFactory
	/// when no nodes are present
	/// </summary>
	public class NullSelectionCommand : SelectionCommand
	{
		/// <summary>
		/// Every step is the base no-op, so switching to it only runs the previous command's exit.
		/// </summary>
		public NullSelectionCommand(SelectionCommand previous, bool fromCancel) : base(previous, fromCancel) { }
	}
}
