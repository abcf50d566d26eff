/*
 * Reward definition naming a title by achievement ID, read from the JSON field "title".
 */
using solnerex.core.achievements;
using solnerex.core.products;
using JsonFx.Json;

namespace cardinal.src.products
{
	internal class TitleReward : RewardDefinition
	{
		[JsonName("title")]
		public AchievementID Title;

		public TitleReward() {}
	}
}
