/*
 * A data component that holds lane-rules localized text and an image name, both set only once at
 * construction.
 */
using solnerex.core.data.composition;
using solnerex.core.localization;

public class LaneRulesData : DataComponent
{
	public readonly LocalizedString Text;
	public readonly string Image;

	public LaneRulesData(LocalizedString text, string image)
	{
		Text = text;
		Image = image;
	}
}
