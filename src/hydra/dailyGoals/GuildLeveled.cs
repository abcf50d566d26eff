/*
 * JSON shape of a guild level-up delta: guild, new level and reward list.
 */
using JsonFx.Json;

namespace hydra.dailyGoals
{
  public class GuildLeveled : GuildQuestDelta
  {
    [JsonName("guild")]
    public hydra.enums.Guilds Guild;

    [JsonName("newLevel")]
    public int NewLevel;

    [JsonName("reward")]
    public solnerex.core.products.RewardDefinition[] Reward;
  }
}
