namespace hydra.match.messages
{
  using solnerex.core.products;
  using JsonFx.Json;

  /// <summary>
  /// The experience part of a game result: the rewards granted by the levels gained.
  /// </summary>
  public class ExperienceGained
  {
    [JsonName("rewards")]
    public RewardDefinition[] Rewards;
  }
}
