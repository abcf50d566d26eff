/*
 * Shows this object only while its subscribed data contains LaneRulesData.
 */
using cardinal.src.match.intro.laneRules;

namespace cardinal.src.match.intro.laneRules
{
	public class LaneRulesDataVisibilitySubscriber : Subscriber
	{
		protected override void dataChanged()
		{
			base.gameObject.SetActive(data.Has<LaneRulesData>());
		}
	}
}
