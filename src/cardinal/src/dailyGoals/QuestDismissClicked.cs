/*
 * Event carrying the quest data composition whose dismissal was clicked.
 */
using solnerex.core;
using solnerex.core.data.composition;

namespace cardinal.src.dailyGoals
{
	public class QuestDismissClicked : SOLNEREXEvent
	{
		public DataComposition Quest;

		public QuestDismissClicked (DataComposition quest)
		{
			Quest = quest;
		}

	}
}
