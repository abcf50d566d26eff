/*
 * Network message carrying a guild quest progress record under the info key.
 */
using core.data.JSON;

namespace hydra.dailyGoals {
	public class GuildQuestProgressedMsg : NetworkMessageEvent {
		[JsonFx.Json.JsonName("info")] public GuildQuestProgressed Info;
	}
}
