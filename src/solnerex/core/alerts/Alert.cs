using solnerex.core.localization;

namespace solnerex.core.alerts
{
	/// <summary>
	/// A message for the player and the text of the button that confirms it.
	/// </summary>
	public class Alert
	{
		public readonly LocalizedString Message;
		public readonly LocalizedString Confirm;

		public Alert(LocalizedString message, LocalizedString confirm)
		{
			Message = message;
			Confirm = confirm;
		}
	}
}
