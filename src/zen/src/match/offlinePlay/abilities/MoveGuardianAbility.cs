/*
 * Moves the entity two levels up this ability's parent chain into a different garden that the
 * player picks. Targets offers, as destinations, only garden entries other than that entity that
 * already have at least one child. Action then takes the chosen id from the context's target
 * response queue, so the selection from Targets must be queued before Action runs. Cost spends an
 * action point and then requires that at least one garden entry has children.
 */
using System.Collections.Generic;
using offlinePlay;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using offlinePlay.offlinePlay.offlineActions;
using zen.src.match.offlinePlay.selections;
using System.Linq;
using solnerex.core.match;
using zen.src.match.offlinePlay.actions;

namespace zen.src.match.offlinePlay.abilities {
    public class MoveGuardianAbility : OfflineAbilityDefinition {
        public MoveGuardianAbility(string name = "", OfflinePlayerEntity owningPlayer = null)
            : base(name, owningPlayer) { }

        public override CostAction Cost(OfflineMatch match, OfflineContext context) {
            return new SpendActionPoint().Then(new CheckPredicate(c =>
                ((LotusOfflineMatch)match).Garden.Values.Any(a => a.Children.Count() > 0)));
        }

        public override IEnumerable<OfflineAction> Action(OfflineMatch match, OfflineContext context) {
            var response = context.GetTarget<TargetResponseQueue>().Dequeue<EntityListTargetResponse>();
            // Only the first selected id is used as the destination; First throws if the response
            // list is empty, which MinimumToSelect of 1 is meant to prevent.
            var garden = response.EntityList.Select(a => match.Entities[a]).First();

            yield return new SequenceAction("MoveGuardian", OfflineActionDecorators.Targeting(
                       new Move(garden),
                       Parent.Parent));
        }

        public override IEnumerable<TargetInformation> Targets(OfflineMatch match, OfflineContext context) {
            // Casts the match to LotusOfflineMatch, so this ability only works in that match type.
            var validTargets = ((LotusOfflineMatch)match).Garden
                .Values.Where(a => a != Parent.Parent && a.Children.Any()).Select(a => a.EntityID).ToArray();
            yield return new GuardianDestinationTargetInformation {
                ValidTargets = validTargets,
                NumberToSelect = 1,
                MinimumToSelect = 1
            };
        }
    }
}
