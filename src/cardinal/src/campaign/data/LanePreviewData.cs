/*
 * Preview data for a lane; a default struct gets the rule type INVALID, because INVALID is 0.
 */
using solnerex.core.localization;

namespace cardinal.src.campaign.data
{
	public struct LanePreviewModel
	{
		public int Size;
		public LaneRuleType RuleType;
		public string Image;
		public LocalizedString Description;
	}

	public enum LaneRuleType
	{
		INVALID = 0,
		global,
		left,
		right
	}
}
