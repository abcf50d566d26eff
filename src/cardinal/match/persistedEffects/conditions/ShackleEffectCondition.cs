/*
 * Decides whether a shackle prefab of one configured size and flavor should show on an entity.
 * applies finds or builds a per-entity StatusCache that holds the entity's status, rarity and
 * render-mode data plus a shared reference to the pile blacklist, and the cache's Applies property
 * evaluates the rule on every call. Start fills that blacklist with both players' remove-from-game
 * piles once the match reports initialized, so until then no pile is excluded. RemoveEntity drops
 * an entity's cache entry.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.match;
using hydra.enums;
using System;
using UnityEngine;

namespace cardinal.match.persistedEffects.conditions
{
    public sealed class ShackleEffectCondition : PersistedEffectCondition
    {
        public enum Sizes
        {
            Small,
            Large
        }

        [SerializeField]
        private ShackleFlavor prefabFlavor;
        [SerializeField]
        private Sizes prefabSize;

        /// <summary>
        /// Every StatusCache holds this same set by reference, so piles added later in Start are
        /// also seen by caches built earlier.
        /// </summary>
        private HashSet<EntityID> blacklistedPiles = new HashSet<EntityID>();
        private readonly Statuses status = Statuses.Shackle;
        /// <summary>
        /// Entries stay until RemoveEntity, so the status data captured on an entity's first call
        /// is reused on later calls.
        /// </summary>
        private readonly Dictionary<EntityComponent, StatusCache> cache = new Dictionary<EntityComponent, StatusCache>();

        private sealed class StatusCache
        {

            private readonly HydraStatusData statusData;
            private readonly EntityComponent entity;
            private readonly hydra.enums.Statuses status;
            private readonly HashSet<EntityID> pileBlacklist;
            private readonly HydraRenderModeData renderMode;
            private readonly HydraRarityData rarityData;
            private readonly ShackleEffectCondition.Sizes prefabSize;
            private readonly ShackleFlavor prefabFlavor;

            public StatusCache(HydraStatusData statusData, EntityComponent entity, Statuses status, HashSet<EntityID> blacklist, Sizes prefabSize, ShackleFlavor prefabFlavor)
            {
                this.statusData = statusData;
                this.entity = entity;
                this.status = status;
                pileBlacklist = blacklist;
                rarityData = entity.Composition.GetOne<HydraRarityData>();
                entity.GetOne(out renderMode);
                this.prefabSize = prefabSize;
                this.prefabFlavor = prefabFlavor;
            }

            public bool Applies
            {
                get
                {
                    bool isProtector = renderMode.CurrentTemplate() == HydraRenderModeData.Templates.Protector;
                    // Epic rarity or a Protector template selects Large. For example, a Rare card
                    // in the Protector template gives Large, and a Rare card in any other template
                    // gives Small.
                    bool useLarge = rarityData.Rarity == Rarities.Epic || isProtector;

                    Sizes size = useLarge ? Sizes.Large : Sizes.Small;

                    bool sizeMatches = size == prefabSize;
                    bool flavorMatches = statusData.ShackleFlavor == prefabFlavor;
                    // All five conditions must hold: the status is present, the entity has a
                    // parent, that parent is not a blacklisted pile, and both size and flavor
                    // match this prefab.
                    return
                        statusData.Has(status)
                        && entity.Parent != null
                        && !pileBlacklist.Contains(entity.Parent.EntityID)
                        && sizeMatches
                        && flavorMatches;
                }
            }
        }

        private IEnumerator Start()
        {
            var match = HydraMatchData.Find();

            // Waits one frame at a time until the match is initialized, because the players' piles
            // are read from it.
            while (!match.Initialized)
            {
                yield return null;
            }

            blacklistedPiles.Add(match.Entities.Player1.RemoveFromGamePile.EntityID);
            blacklistedPiles.Add(match.Entities.Player2.RemoveFromGamePile.EntityID);
        }

        protected override bool applies(OnDemandCompositionLease entityInfo)
        {
            var statusDataEntity = entityInfo.Entity;

            StatusCache statusCache;
            // If there is no cache entry and the lease carries no status data, nothing is stored,
            // so a later call that has status data can still build the entry.
            if (!cache.TryGetValue(statusDataEntity, out statusCache) && entityInfo.Status != null)
            {
                var statusData = entityInfo.Status;
                statusCache = new StatusCache(statusData, statusDataEntity, status, blacklistedPiles, prefabSize, prefabFlavor);
                cache[statusDataEntity] = statusCache;
            }

            // statusCache is null only in that case, and then the result is false.
            return statusCache != null && statusCache.Applies;
        }

        public override void RemoveEntity(EntityComponent entity)
        {
            cache.Remove(entity);
        }
    }
}
