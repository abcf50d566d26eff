/*
 * Base for ability entities built with no archetype. Subclasses supply, for a given match and
 * context, the steps an ability runs and its cost. They may also list targeting information, which
 * defaults to none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using offlinePlay.offlineActions;
using solnerex.core;
using solnerex.core.localization;
using solnerex.core.match;

namespace offlinePlay.offlineEntities
{
    public abstract class OfflineAbilityDefinition : OfflineEntity
    {
        public OfflineAbilityDefinition(String name = "", OfflinePlayerEntity owningPlayer = null)
            : base(owningPlayer, null, name)
        {
        }

        public abstract IEnumerable<OfflineAction> Action(OfflineMatch match, offlineContext.OfflineContext context);

        public abstract CostAction Cost(OfflineMatch match, offlineContext.OfflineContext context);

        public virtual IEnumerable<TargetInformation> Targets(OfflineMatch match, offlineContext.OfflineContext context)
        {
            yield break;
        }
    }
}
