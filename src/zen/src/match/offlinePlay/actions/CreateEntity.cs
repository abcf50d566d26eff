/*
 * Creates an entity from an archetype under a parent entity. When the match state is a platoon
 * match, the parent is an offline player mapped to an account and the new entity has Parts, it
 * also yields the match's attribute actions for that entity. Because execute is an iterator,
 * nothing runs until it is enumerated.
 */
using System;
using System.Collections.Generic;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using solnerex.core.account;
using solnerex.core.match;
using zen.attributes;
using zen.src.match.offlinePlay.Entities;

namespace zen.src.match.offlinePlay.actions
{
    public class CreateEntity : OfflineAction
    {
        private OfflineArchetype archetype;
        private OfflineEntity parent;
        private Action<OfflineEntity> postCreate;

        public CreateEntity(OfflineArchetype archetype, OfflineEntity parent, Action<OfflineEntity> postCreate = null)
        {
            this.archetype = archetype;
            this.parent = parent;
            this.postCreate = postCreate;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            var entity = Match.Create(archetype, parent) as OfflineEntity;
            AccountID key;
            EntityID value;
            // TryGetFirst finds the account whose mapped entity ID is the parent's ID.
            if (Match.playerNetId.TryGetFirst((entry => entry.Value == parent.ID), out key, out value) && Match.matchState is ZenPlatoonMatchState && parent is OfflinePlayerEntity && entity.hasProperty(ZenAttributes.Parts))
            {
                foreach (var action in Match.createEntityActionWithAttributes(key, archetype, parent, entity.ID))
                    yield return action;
            }
            // Runs only after every follow-up action above has been enumerated.
            if (postCreate != null)
                postCreate(entity);
        }
    }
}
