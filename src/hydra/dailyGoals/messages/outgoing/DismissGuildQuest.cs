/*
 * Outgoing request asking the server to dismiss the guild quest with the given achievement id.
 */
using core.data.JSON;
using solnerex.core.achievements;
using JsonFx.Json;

namespace hydra.dailyGoals.messages.outgoing
{
	[SolnerexJsonMessage]
	public class DismissGuildQuest : NetworkMessageEvent
	{
		[JsonName("id")]
		public readonly AchievementID ID;

		public DismissGuildQuest(AchievementID id)
		{
			ID = id;
		}
	}
}
