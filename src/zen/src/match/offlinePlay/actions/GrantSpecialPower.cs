/*
 * Resolves a special power on the action's target and spends one of the owning player's coupons.
 * Which steps are queued depends on the target's SpecialPowerType. All the steps are bundled into
 * one SequenceAction, and the SpecialPowerGranted event is yielded only after that sequence.
 */
using offlinePlay.offlineActions;
using System.Collections.Generic;
using solnerex.core;
using offlinePlay.offlineEntities;
using offlinePlay.offlinePlay.offlineActions;
using zen.attributes;
using zen.enums;
using zen.src.match.offlinePlay.zen;

namespace zen.src.match.offlinePlay.actions {
    public class GrantSpecialPower : OfflineAction {

        public override IEnumerable<OfflineAction> execute() {
            var actions = new List<OfflineAction>();
            OfflinePlayerEntity player = context.Target.OwningPlayer;
            // If the target has no SpecialPowerType, it is treated as FivePoints.
            SpecialPowerTypes specialPowerType = context.Target.GetAttributeValue<SpecialPowerTypes>(LotusAttributes.SpecialPowerType, SpecialPowerTypes.FivePoints);

            // FivePoints is paid out at once. The queue is a move to the scoring pile, then +5
            // Points on the player, then a move to the special power store.
            if (specialPowerType == SpecialPowerTypes.FivePoints) {
                actions.Add(new Move((player as LotusOfflinePlayer).ScoringPile));
                actions.Add(new ModifyAttribute(LotusAttributes.Points, 5).Targeting(player));
                actions.Add(new Move((player as LotusOfflinePlayer).SpecialPowerStore));
            }
            else {
                // Every other power type is kept in the player's SpecialPowers. ElderGuardian also
                // adds a newly created guardian to the player's Guardians.
                actions.Add(new Move((player as LotusOfflinePlayer).SpecialPowers));

                if (specialPowerType == SpecialPowerTypes.ElderGuardian) {
                    OfflineEntity guardian = Finder.FindOrThrow<LotusOfflineArchetypes>().CreateGuardian(2, 2, (player as LotusOfflinePlayer).Guardians, player);

                    actions.Add(new AddEntity().Targeting(guardian));
                }
            }

            // The coupon is spent on every branch.
            actions.Add(new ModifyAttribute(LotusAttributes.SpecialPowerCoupons, -1).Targeting(player));

            yield return new SequenceAction("GrantSpecialPower", actions);

            yield return OfflineActionDecorators.Fire(new OfflineEvent("SpecialPowerGranted"));
        }
    }
}
