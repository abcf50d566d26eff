/*
 * Outgoing messages: an empty request for guild quest offers, and a choice message that sends one
 * quest's achievement ID, which is set once at construction.
 */
using solnerex.core.commerce.messages.incoming;
using core.data.JSON;
using hydra.dailyGoals;
using JsonFx.Json;
using solnerex.core.achievements;

namespace hydra.dailyGoals.messages.outgoing
{
	[SolnerexJsonMessage]
	public class RequestGuildQuestOffer : NetworkMessageEvent {}

	[SolnerexJsonMessage]
	public class GuildQuestChoice : NetworkMessageEvent
	{
		[JsonName("id")]
		public readonly AchievementID ID;

		public GuildQuestChoice(AchievementID id) : base()
		{
			ID = id;
		}
	}
}
