/*
 * Server reply that dismissing the quest with the given id failed, with an optional localizable
 * reason.
 */
using core.data.JSON;
using solnerex.core.achievements;
using solnerex.core.localization;
using JsonFx.Json;

namespace cardinal.src.dailyGoals.messages.incoming
{
	[SolnerexJsonMessage]
	public class DismissGuildQuestError : NetworkMessageEvent
	{
		[JsonName("id")]
		public AchievementID ID;

		[JsonName("reason")]
		public LocalizableText Reason;
	}
}
