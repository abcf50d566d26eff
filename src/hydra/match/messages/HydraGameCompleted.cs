/*
 * JSON message reporting a completed game, with each field mapped to a JSON key by its JsonName
 * attribute.
 */
namespace hydra.match.messages
{
  using System;
  using System.Collections.Generic;
  using solnerex.core.account;
  using core.data.JSON;
  using solnerex.core.products;
  using JsonFx.Json;

  [SolnerexJsonMessage(false)]
  public class HydraGameCompleted : GameMessage
  {
    [JsonName("gameType")]
    public string GameType;

    /// <summary>
    /// Holds one string result per account ID that took part.
    /// </summary>
    [JsonName("gameResults")]
    public Dictionary<AccountID, string> GameResults;

    [JsonName("gameRewards")]
    public RewardDefinition[] GameRewards;

    [JsonName("timestamp")]
    public DateTime Timestamp;

    [JsonName("questDeltas")]
    public hydra.dailyGoals.GuildQuestDelta[] QuestDeltas;

    [JsonName("experienceGained")]
    public ExperienceGained ExperienceGained;

    [JsonName("campaignChoice")]
    public hydra.campaign.messages.incoming.CampaignChoiceMoment CampaignChoice;

    /// <summary>
    /// True when the game ended because the loser resigned.
    /// </summary>
    [JsonName("loserDidResign")]
    public bool LoserDidResign;
  }
}
