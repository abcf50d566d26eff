/*
 * Lets the player trade up to two cards from their own hand, for an action point, as long as the
 * hand is not empty. Targets offers every card in the owning player's hand and asks for one or two
 * of them. Action takes that selection from the context's response queue and applies one
 * TradePetal action to all chosen cards together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using zen.attributes;
using zen.src.match.offlinePlay.actions;
using zen.src.match.offlinePlay.selections;
using offlinePlay;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using solnerex.core.match;

namespace zen.src.match.offlinePlay.abilities {
    public class TradePetalsAbility : OfflineAbilityDefinition {
        public TradePetalsAbility(string name = "", OfflinePlayerEntity owningPlayer = null)
            : base(name, owningPlayer) { }

        public override IEnumerable<OfflineAction> Action(OfflineMatch match, OfflineContext context) {
            var targets = context.GetTarget<TargetResponseQueue>().Dequeue<EntityListTargetResponse>().EntityList
                .Select(a => match.Entities[a])
                .ToArray();

            // The sequence is returned directly rather than yielded, so it is the whole result of
            // Action; all selected cards go to a single Targeting call.
            return new SequenceAction("TradePetals", 
                OfflineActionDecorators.Targeting(new TradePetal(), targets)
            );
        }

        public override CostAction Cost(OfflineMatch match, OfflineContext context) {
            // The hand check runs before the action point is spent.
            return new HasCardsInHand().Then(new SpendActionPoint());
        }

        public override IEnumerable<TargetInformation> Targets(OfflineMatch match, OfflineContext context) {
            yield return new TradePetalsTargetInformation {
                ValidTargets = ((LotusOfflinePlayer)context.Source.OwningPlayer).Hand.Children.Select(a => a.EntityID).ToArray(),
                NumberToSelect = 2,
                MinimumToSelect = 1
            };
        }
    }
}
