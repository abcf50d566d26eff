/*
 * Adds the action's target to the owning player's ability restrictions on execute and removes it
 * on undo. Neither step yields follow-up actions.
 */
using System.Collections.Generic;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using UnityEngine;

namespace zen.src.match.offlinePlay.actions
{
    public class SetAbilityRestriction : OfflineAction
    {
        public SetAbilityRestriction()
        {
        }

        /// <summary>
        /// The owning player must be a LotusOfflinePlayer, because the cast result is used without
        /// a null check.
        /// </summary>
        public override IEnumerable<OfflineAction> execute()
        {
            (context.Source.OwningPlayer as LotusOfflinePlayer).AbilityRestrictions.Add(context.Target);
            yield break;
        }

        protected override IEnumerable<OfflineAction> undo(OfflineContext context)
        {
            (context.Source.OwningPlayer as LotusOfflinePlayer).AbilityRestrictions.Remove(context.Target);
            yield break;
        }
    }
}
