using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;

namespace cardinal.src.campaign.cinemas.commands
{
	/// <summary>
	/// A system command that displays the "You Got An Ally" bubble, and wait for the user to acknowledge it.
	/// </summary>
	internal class NewAllyCommand : Command
	{
		/// <summary>
		/// Ally shown in the bubble; a null value fails when the data component is built.
		/// </summary>
		private AllyInfo allyInfo;

		public NewAllyCommand(AllyInfo info)
		{
			allyInfo = info;
		}
		
		protected override IEnumerator execute()
		{
			var dialogData = new DataComposition();
			dialogData.Add(new NewAllyDataComponent(allyInfo));
			// No buttons are given, so the modal cancel is the only way to dismiss and let the
			// command finish.
			dialogData.Add(new DialogButtonsData(cornerClosable: false,
				buttons: new SimpleDialogButtonModel[0]) {AllowModalCancel = true});

			var dialog = new ShowDialog(
				Finder.FindOrThrow<ScrollCinemaPrefabs>().NewAllyPrefab.GetComponent<Dialog>(),
				dialogData);
			// Yields each step of the dialog, so this command ends only when the dialog has
			// closed.
			foreach (var step in dialog)
				yield return step;
		}
	}
}
