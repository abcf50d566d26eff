/*
 * An immutable data component carrying the name of a dialog image.
 */
using solnerex.core.data.composition;

namespace cardinal.src.dialogs.dataComponents
{
	public class DialogImageData : DataComponent
	{
		public readonly string Image;

		public DialogImageData(string image) { Image = image; }
	}
}
