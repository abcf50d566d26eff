/*
 * JSON data shapes for guild quest state: a quest info record and a family of delta types. The
 * abstract GuildQuestDelta carries a "name" type hint that lets deserialization pick the concrete
 * subclass. The progressed and completed deltas wrap an info record, while the
 * achievement-completed delta carries its own id, description and reward plus the ID of a newly
 * available quest.
 */
using core.data.JSON;
using solnerex.core.achievements;
using solnerex.core.localization;
using solnerex.core.products;
using JsonFx.Json;

namespace hydra.dailyGoals
{
	public class SerializableGuildQuestInfo
	{
		[JsonName("id")]
		public AchievementID ID;
		[JsonName("guild")]
		public string Guild;
		[JsonName("description")]
		public LocalizableText Description;
		[JsonName("reward")]
		public RewardDefinition[] Reward;
		[JsonName("currentProgress")]
		public int CurrentProgress;
		[JsonName("maxProgress")]
		public int MaxProgress;
		[JsonName("isDismissable")]
		public bool IsDismissable;
		/// <summary>
		/// Starts at -1, which remains if the JSON omits the field.
		/// </summary>
		[JsonName("previousProgress")]
		public int PreviousProgress = -1;
	}

	[TypeHinting("name")]
	public abstract class GuildQuestDelta
	{
	}

	public class HydraAchievementCompleted : GuildQuestDelta
	{
		[JsonName("id")]
		public AchievementID ID;
		[JsonName("description")]
		public LocalizableText Description;
		[JsonName("reward")]
		public RewardDefinition[] Reward;
		[JsonName("newQuestAvailable")]
		public AchievementID NewQuestAvailable;
	}

	public class GuildQuestProgressed : GuildQuestDelta
	{
		[JsonName("info")]
		public SerializableGuildQuestInfo Info;
	}

	public class GuildQuestCompleted : GuildQuestDelta
	{
		[JsonName("info")]
		public SerializableGuildQuestInfo Info;
	}
}
