/*
 * A command that shows the server's custom choice prompt as a list-select dialog and writes the
 * picked button's index back to the session.
 */
namespace cardinal.match.commands
{
	public class LegacyCustomChoiceOffer : solnerex.core.commands.Command
	{
		private readonly CustomChoiceRequired message;

		public LegacyCustomChoiceOffer(CustomChoiceRequired message) { this.message = message; }

		override protected System.Collections.IEnumerator execute()
		{
			var session = solnerex.core.data.providers.DataProvider.Get<solnerex.core.session.SessionProvider>();
			var dialogs = CommonDialogs.Find();
			var dialog = dialogs.CustomChoicePrefab;
			var data = ShowListSelectDialog.CreateData(message.Prompt,new VersionedList<solnerex.core.localization.LocalizableText>(message.Buttons),null,new DialogReturnData(),new solnerex.core.localization.LocalizableText("common.dialog.ok") );
			var showDialog = new ShowListSelectDialog(dialog,data);
			solnerex.core.Finder.FindOrThrow<solnerex.core.commands.CommandExecutor>().Execute(showDialog);
			// The dialog runs as its own command in the executor, so this one polls Completed once
			// per frame until it finishes.
			while(!showDialog.Completed)
				yield return null;
			var choice = -1;
			// The selection is matched by reference against the message's own button objects. If
			// nothing matches, choice stays -1 and -1 is sent.
			for(var i = 0;i < message.Buttons.Length;i++)
				if(object.ReferenceEquals(showDialog.SelectedData,message.Buttons[i]))
				{
					choice = i;
					break;
				}
			// GameID and Counter are echoed from the incoming message.
			session.Write(new solnerex.core.match.messages.outgoing.GameCustomChoice(message.GameID,choice,message.Counter));
		}
	}
}
