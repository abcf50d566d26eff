/*
 * Attribute set with no parent that serves as an entity template; unless overridden, its
 * ArchetypeID is a random Guid made per instance.
 */
using System;
using UnityEngine;
using solnerex.core.archetypes;

namespace offlinePlay.offlineEntities
{
    public abstract class OfflineArchetype : OfflineAttributes
    {
        private ArchetypeID randomArchetypeID = new ArchetypeID(Guid.NewGuid());

        public OfflineArchetype() : base(null)
        {
        }

        public virtual ArchetypeID ArchetypeID
        {
            get { return randomArchetypeID; }
        }
    }
}
