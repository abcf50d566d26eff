/*
 * Incoming guild messages, each deserialized from JSON into a NetworkMessageEvent: quest details
 * as an array, a level table mapping integers to integers, a single granted quest, quest offers,
 * and a rejected choice identified by ID.
 */
using solnerex.core.commerce.messages.incoming;
using core.data.JSON;
using hydra.dailyGoals;
using JsonFx.Json;
using solnerex.core.achievements;

namespace hydra.dailyGoals.messages.incoming
{
	[SolnerexJsonMessage]
	public class GuildQuestDetails : NetworkMessageEvent
	{
		[JsonName("info")]
		public SerializableGuildQuestInfo[] Info;
	}

	[SolnerexJsonMessage]
	public class GuildLevelTable : NetworkMessageEvent
	{
		[JsonName("info")]
		public System.Collections.Generic.Dictionary<int, int> Info;
	}

	[SolnerexJsonMessage]
	public class GuildQuestGranted : NetworkMessageEvent
	{
		[JsonName("info")]
		public SerializableGuildQuestInfo Info;
	}

	[SolnerexJsonMessage]
	public class GuildQuestOffer : NetworkMessageEvent
	{
		/// <summary>
		/// A nested array of quest info arrays, unlike the flat array in GuildQuestDetails.
		/// </summary>
		[JsonName("info")]
		public SerializableGuildQuestInfo[][] Info;
	}

	[SolnerexJsonMessage]
	public class GuildQuestInvalidChoice : NetworkMessageEvent
	{
		[JsonName("id")]
		public AchievementID ID;
	}
}
