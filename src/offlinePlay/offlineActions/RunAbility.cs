/*
 * Runs an ability that the player picked. The selection read from the context names the ability
 * entity and carries its target responses. The ability's cost is yielded first, then its action,
 * with the context retargeted to a queue of those responses.
 */
using System;
using System.Collections.Generic;
using solnerex.core.match;
using solnerex.core.match.selection;
using System.Linq.Expressions;
using solnerex.core.match.selection.messages.outgoing;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;

namespace offlinePlay.offlineActions
{
    public class RunAbility : OfflineAction
    {
        public RunAbility()
        {

        }

        public override IEnumerable<OfflineAction> execute()
        {
            var selection = context.GetTarget<EntityIDTargetResponses>();
            var ability = Entities[selection.entityID] as OfflineAbilityDefinition;
            var responses = new TargetResponseQueue(selection.targetResponses);
            yield return ability.Cost(Match, context);
            yield return ability.Action(Match, context.WithTarget(responses)).AsAction();
        }
    }

}
