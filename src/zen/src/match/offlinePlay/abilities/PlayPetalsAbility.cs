/*
 * Moves extra petals that share this card's petal count into the garden keyed by that count, and
 * fires a WildflowerPlayed event when any moved petal has no guardians. Targets works out how many
 * extra petals may be picked, and Action reads that optional pick from the context's response
 * queue. Both methods read the NumberOfPetals attribute from Parent, defaulting to 0, and use it
 * as the key into the match's Garden.
 */
using System.Collections.Generic;
using System.Linq;
using offlinePlay;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using zen.src.match.offlinePlay.actions;
using zen.src.match.offlinePlay.selections;
using zen.attributes;
using UnityEngine;
using zen.enums;

namespace zen.src.match.offlinePlay.abilities {
    public class PlayPetalsAbility : OfflineAbilityDefinition {
        public PlayPetalsAbility(string name = "", OfflinePlayerEntity owningPlayer = null)
            : base(name, owningPlayer) { }

        public override IEnumerable<OfflineAction> Action(OfflineMatch match, OfflineContext context) {
            var attr = (OfflineAttributes)Parent;
            var petalCount = attr.GetAttributeValue(LotusAttributes.NumberOfPetals, 0);
            var garden = ((LotusOfflineMatch)match).Garden[petalCount];

            var actions = new List<OfflineAction>();
            var target = context.GetTarget<TargetResponseQueue>();

            var hasWildflower = false;
            // The secondary pick is optional; when Targets yielded nothing, the queue has no
            // response and an empty sequence is still returned.
            if(target.HasNext()) {
                var secondaryPetalTarget = target.Dequeue<EntityListTargetResponse>();
                foreach(var entity in secondaryPetalTarget.EntityList.Select(a=>match.Entities[a])) {
                    // A NumberOfGuardians value of 0, or a missing one, marks the petal as a
                    // wildflower.
                    if(entity.GetAttributeValue(LotusAttributes.NumberOfGuardians,0) == 0) {
                        hasWildflower = true;
                    }

                    actions.Add(
                        OfflineActionDecorators.Targeting(new Move(garden), entity));
                }
            }
            
            var action = new SequenceAction("PlayPetals", actions);
            yield return action;

            // The event is yielded after the move sequence, so it fires once even if several
            // wildflowers were moved.
            if(hasWildflower)
            yield return OfflineActionDecorators.Fire(new OfflineEvent("WildflowerPlayed"));
        }

        public override CostAction Cost(OfflineMatch match, OfflineContext context) {
            return new SpendActionPoint();
        }

        public override IEnumerable<TargetInformation> Targets(OfflineMatch match, OfflineContext context) {
            var attr = (OfflineAttributes)Parent;
            var petalCount = attr.GetAttributeValue(LotusAttributes.NumberOfPetals, 0);
            var garden = ((LotusOfflineMatch)match).Garden[petalCount];

            // Candidates are siblings under the entity three levels up the Parent chain whose
            // petal count equals this card's.
            var matchingPetals = Parent.Parent.Parent.Children.Where(a => a.GetAttributeValue(LotusAttributes.NumberOfPetals,0) == petalCount).Select(a=>a.EntityID).ToArray();
            // Children without a CardType count as Guardian here, so only explicitly typed petals
            // reduce the free slots.
            var petalsToAdd = petalCount - garden.Children.Count(a => a.GetAttributeValue(LotusAttributes.CardType, CardTypes.Guardian) == CardTypes.Petal);
            // For example, petal count 5, a garden already holding 2 petals and 4 matching
            // candidates gives min(4, 3) = 3.
            var addCount = Mathf.Min(matchingPetals.Length, petalsToAdd);
            
            if (!((LotusOfflinePlayer)context.Source.OwningPlayer).HasSpecialPower(SpecialPowerTypes.InfiniteGrowth)) {
                // Without InfiniteGrowth that 3 is capped to 2.
                addCount = Mathf.Min(2, addCount);
            }
            
            // When no slot or candidate remains, no target is offered and Action skips the
            // secondary move.
            if(addCount > 0)
            yield return new SecondaryPetalTargetInformation {
                ValidTargets = matchingPetals,
                NumberToSelect = addCount,
                MinimumToSelect = 0
            };
        }

    }
}
