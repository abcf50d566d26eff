/*
 * A command that asks for confirmation before running the melt-all flow. It builds a message
 * dialog with a MeltAllModel attached and steps a ShowDialog command to completion. Only if the
 * first button was clicked does it then step a MeltAll command over the same model.
 */
using System.Collections;
using cardinal.src.commerce;
using cardinal.src.commerce.commands;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using solnerex.core.commands;
using solnerex.core.data.composition;
using game.commerce;
using game.commerce.commands;

namespace cardinal.src.commerce.commands
{
	public class ShowMeltAllDialog : Command
	{
		private readonly IDialog dialogPrefab;

		public ShowMeltAllDialog( IDialog dialogPrefab)
		{
			this.dialogPrefab = dialogPrefab;
		}

		protected override IEnumerator execute()
		{
			DataComposition dialog = MessageDialog.Create("soultrap.trapall.title", "soultrap.trapall.message", true, "common.dialog.ok");
			MeltAllModel model = new MeltAllModel();
			dialog.Add(model);
			// Taken from the dialog before it is shown, and read after the show finishes.
			DialogReturnData result = dialog.GetOne<DialogReturnData>();

			{
				ShowDialog showDialog = new ShowDialog(dialogPrefab, dialog);
				// Runs the nested command inline by forwarding each yielded value, so this command
				// finishes only after it does.
				while (showDialog.MoveNext())
					yield return showDialog.Current;
			}

			// Index 0 is the first button. Any other result skips the melt.
			if (result.ClickedButtonIndex == 0)
			{
				MeltAll melt = new MeltAll(model);
				while (melt.MoveNext())
					yield return melt.Current;
			}
		}
	}
}
