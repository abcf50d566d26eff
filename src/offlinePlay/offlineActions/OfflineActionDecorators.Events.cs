using System.Collections.Generic;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using zen;
using zen.attributes;
using zen.enums;

namespace offlinePlay.offlineActions
{
  public static partial class OfflineActionDecorators
  {
    /// <summary>
    /// Registers a trigger that fires if the named player's score is greater than score
    /// </summary>
    public static OfflineEvent PlayerScoreIsAbove(
      this OfflineEvent evt,
      OfflinePlayerEntity player,
      int score)
    {
      // Strictly above: a score equal to the threshold does not fire. A missing score never fires.
      return evt.Where(context =>
      {
        var playerScore = player.GetAttribute<int?>(ZenAttributes.Points).Value;
        return (playerScore != null) && (playerScore > score);
      });
    }

    /// <summary>
    /// Registers a trigger that fires if any of the given lantern piles are empty
    /// </summary>
    public static OfflineEvent LanternSupplyEmpty(
      this OfflineEvent evt,
      Dictionary<Colors, OfflineEntity> lanternPiles)
    {
      return evt.Where(context =>
      {
        foreach (var colorLantern in lanternPiles)
        {
          // One empty pile is enough to fire, and an empty dictionary never fires.
          if (CollectionUtil.IsEmpty(colorLantern.Value.Children))
          {
            return true;
          }
        }
        return false;
      });
    }

    /// <summary>
    /// Registers a trigger that fires if the owner's remaining turn count equals the supplied number
    /// </summary>
    public static OfflineEvent OnRemainingTurn(
      this OfflineEvent evt,
      OfflinePlayerEntity player,
      int remainingTurnNumber)
    {
      return evt.Where(context =>
      {
        // Only reacts when the event's source belongs to this player, so turns taken by other
        // players are ignored.
        if (context.Source.OwningPlayer == player)
        {
          var turnsRemaining = context.Source.OwningPlayer.GetAttribute<int?>(ZenAttributes.TurnsRemaining).Value;
          // Exact match only, for example 3 remaining fires at 3 but not at 2.
          return (turnsRemaining == remainingTurnNumber) && (turnsRemaining != null);
        }
        return false;
      });
    }

    /// <summary>
    /// Registers a trigger that fires when the player's remaining turn count is below the supplied limit.
    /// </summary>
    /// <param name="turnNumber">The remaining turn count below which the supplied trigger is fired.</param>
    public static OfflineEvent PastRemainingTurn(
      this OfflineEvent evt,
      OfflinePlayerEntity player,
      int turnNumber)
    {
      return evt.Where(context =>
      {
        if (context.Source.OwningPlayer == player)
        {
          var turnsRemaining = context.Source.OwningPlayer.GetAttribute<int?>(ZenAttributes.TurnsRemaining).Value;
          // Strictly below, for example turnNumber 3 fires at 2, 1 and 0, not at 3.
          return (turnsRemaining != null) && (turnsRemaining < turnNumber);
        }
        return false;
      });
    }

    /// <summary>
    /// Registers a trigger that fires if the owner has at least a certain number of tokens.
    /// </summary>
    public static OfflineEvent WithTokenCountAtLeast(
      this OfflineEvent evt,
      OfflinePlayerEntity player,
      int remainingTokens)
    {
      return evt.Where(context =>
      {
        if (context.Source.OwningPlayer == player)
        {
          var tokensRemaining = context.Source.OwningPlayer.GetAttribute<int?>(ZenAttributes.FavorTokens).Value;
          // At least, meaning equal counts fire too, for example 2 tokens with remainingTokens 2.
          return (tokensRemaining != null) && !(tokensRemaining < remainingTokens);
        }
        return false;
      });
    }
  }
}
