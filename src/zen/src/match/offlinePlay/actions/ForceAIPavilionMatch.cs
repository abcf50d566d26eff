/*
 * Sets a fixed pavilion weight on an AI player as an action that can be undone: execute stores the
 * weight given at construction and undo sets it to 0, and neither yields further actions.
 */
using System.Collections.Generic;
using solnerex.core;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using zen.enums;

namespace zen.src.match.offlinePlay.actions
{
  public class ForceAIPavilionMatch : OfflineAction
  {
    private OfflinePlayerEntity player;
    private int pavilionWeight;

    public ForceAIPavilionMatch(OfflinePlayerEntity player, int pavilionWeight)
    {
      this.player = player;
      this.pavilionWeight = pavilionWeight;
    }

    public override IEnumerable<OfflineAction> execute()
    {
      // The player must be a ZenAIPlayerEntity, or the as-cast gives null and the assignment
      // throws.
      ZenAIPlayerEntity playerEntity = player as ZenAIPlayerEntity;
      playerEntity.PavilionWeight = pavilionWeight;
      yield break;
    }

    protected override IEnumerable<OfflineAction> undo(OfflineContext context)
    {
      ZenAIPlayerEntity playerEntity = player as ZenAIPlayerEntity;
      playerEntity.PavilionWeight = 0;
      yield break;
    }
  }
}
