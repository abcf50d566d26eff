using System.Collections;
using cardinal.preferences;
using cardinal.src.broadcast.motd;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.localization;

namespace cardinal.src.landing
{
	/// <summary>
	/// Shows the server's message of the day in the message dialog, once per message unless
	/// forced, with its address button when it has one; ends once the player has closed it.
	/// </summary>
	public class ShowMotd : Command
	{
		private readonly bool force;

		public ShowMotd(bool force = false)
		{
			this.force = force;
		}

		protected override IEnumerator execute()
		{
			var message = Finder.FindOrThrow<WargMotd>().Message;
			if (message == null || (!force && message.ID == Prefs.LastSeenMotd))
			{
				yield break;
			}
			Prefs.LastSeenMotd.Set(message.ID);

			var data = MessageDialog.Create(new LocalizedString(message.Title), new LocalizedString(message.Message), false, new LocalizedString("common.dialog.ok"));
			if (!string.IsNullOrEmpty(message.URL))
			{
				data.Add(new MotdURLData(message.URL, L.LT(message.URLText)));
			}
			yield return new ShowDialog(CommonDialogs.Find().MessagePrefab, data).Execute();
		}
	}
}
