using System.Collections;
using cardinal.src.ui.commands;
using solnerex.core.commands;
using solnerex.core.localization;

namespace cardinal.src.store.ui
{
	/// <summary>
	/// Shows one localized line in the message dialog and ends once the player has closed it.
	/// </summary>
	public class ShowModalStinger : Command
	{
		private readonly LocalizedString text;

		public ShowModalStinger(string textKey)
		{
			text = new LocalizedString(textKey);
		}

		protected override IEnumerator execute()
		{
			var data = MessageDialog.Create(text, new LocalizedString(string.Empty), MessageDialog.OpenSounds.Reward, true);
			yield return new ShowDialog(CommonDialogs.Find().MessagePrefab, data).Execute();
		}
	}
}
