/*
 * An immutable data component carrying the name of a dialog icon.
 */
using solnerex.core.data.composition;

namespace cardinal.src.dialogs.dataComponents
{
	public class DialogIconData : DataComponent
	{
		public readonly string Icon;

		public DialogIconData(string icon) { Icon = icon; }
	}
}
