/*
 * Server reply confirming that the quest with the given id was dismissed.
 */
using core.data.JSON;
using solnerex.core.achievements;
using JsonFx.Json;

namespace cardinal.src.dailyGoals.messages.incoming
{
	[SolnerexJsonMessage]
	public class DismissGuildQuestSuccess : NetworkMessageEvent
	{
		[JsonName("id")]
		public AchievementID ID;
	}
}
