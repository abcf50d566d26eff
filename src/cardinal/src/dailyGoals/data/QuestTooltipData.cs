/*
 * Immutable pair of guild quest data and an IsBreadcrumb flag.
 */
namespace cardinal.src.dailyGoals.data {
	public class QuestTooltipData {
		public readonly GuildQuestData QuestData;
		public readonly bool IsBreadcrumb;

		public QuestTooltipData(GuildQuestData quest, bool isBreadcrumb) {
			QuestData = quest;
			IsBreadcrumb = isBreadcrumb;
		}
	}
}
