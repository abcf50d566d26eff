/*
 * Decides whether a persisted effect applies to an entity. The entity must have a parent, carry
 * achievement data with the configured tag, not be flagged as in play, and have its config's Show
 * flag set. The tag and in-play result is cached per entity. Each Cache recomputes only when the
 * sum of the achievement and in-play version counters changes, and RemoveEntity drops an entity's
 * cache.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.data;
using solnerex.core.data.composition;
using solnerex.core.match;
using hydra.enums;
using hydra.match.data;
using UnityEngine;

namespace cardinal.match.persistedEffects.conditions
{
    public sealed class AchievementTagCondition : PersistedEffectCondition
    {
        /// <summary>
        /// Built once per entity and reused until RemoveEntity. It holds the data objects
        /// themselves and reads their version counters on every Has call.
        /// </summary>
        private sealed class Cache
        {
            private readonly AchievementTagsData data;
            private readonly AchievementTags tag;
            private readonly InPlayData inPlay;

            private ulong cached;
            private bool has;

            public Cache(AchievementTagsData data, AchievementTags tag, InPlayData inPlay)
            {
                this.data = data;
                this.tag = tag;
                this.inPlay = inPlay;
            }

            public bool Has
            {
                get
                {
                    // The cache key is the sum of both versions. For example, versions 3 and 5
                    // give 8, and the result is recomputed only when that sum moves. While the sum
                    // is still 0 it matches the initial cached value, and Has returns false
                    // without computing.
                    if (cached != (data.Version + inPlay.Version))
                    {
                        cached = data.Version + inPlay.Version;
                        // A null in-play value counts as not in play. Only an explicit true
                        // excludes the entity.
                        has = data.Has(tag) && (inPlay.Value == null || !inPlay.Value.Value);
                    }

                    return has;
                }
            }
        }

        [SerializeField] private AchievementTags cheevoTag;

        private EntityID player1Hand;
        private readonly Dictionary<EntityComponent, Cache> lookup = new Dictionary<EntityComponent, Cache>();

        /// <summary>
        /// Polls once per frame until the match data reports Initialized, and only then reads
        /// player 1's hand ID.
        /// </summary>
        private IEnumerator Start()
        {
            var matchData = HydraMatchData.Find();
            while (!matchData.Initialized)
            {
                yield return null;
            }
            player1Hand = matchData.Entities.Player1.Hand.EntityID;
        }

        protected override bool applies(OnDemandCompositionLease entityInfo)
        {
            var entity = entityInfo.Entity;
            // Parentless entities are rejected before any cache lookup, so they never get a Cache
            // entry.
            if (entity.Parent == null)
            {
                return false;
            }
            
            Cache cache;
            if (lookup.TryGetValue(entity, out cache))
            {
                // Show is read fresh on every call. Only the tag and in-play part is cached.
                return cache.Has && entityInfo.Config.Show;
            }
            if (entityInfo.Achievement != null)
            {
                var data = entityInfo.Achievement;
                var inPlay = entity.GetOne<InPlayData>();
                cache = new Cache(data, cheevoTag, inPlay);
                lookup[entity] = cache;
                return cache.Has && entityInfo.Config.Show;
            }
            // Entities without achievement data get no cache entry, so they are rechecked on every
            // call.
            return false;
        }

        public override void RemoveEntity(EntityComponent entity)
        {
            lookup.Remove(entity);
        }
    }
}
