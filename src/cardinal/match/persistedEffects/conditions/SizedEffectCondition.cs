using System.Collections;
using System.Collections.Generic;
using solnerex.core.match;
using UnityEngine;
using hydra.enums;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.data.providers;

namespace cardinal.match.persistedEffects.conditions
{
    public sealed class SizedEffectCondition : PersistedEffectCondition
    {
        public enum Sizes
        {
            Small,
            Large,
        }
                        
        [SerializeField]
        private Statuses status;
        [SerializeField]
        private Sizes prefabSize;

        private HashSet<EntityID> blacklistedPiles = new HashSet<EntityID>();
        private readonly Dictionary<EntityComponent, StatusCache> cache = new Dictionary<EntityComponent, StatusCache>();

        private IEnumerator Start()
        {
            var match = HydraMatchData.Find();

            while (!match.Initialized)
                yield return null;

            blacklistedPiles.Add(match.Entities.Player1.RemoveFromGamePile.EntityID);
            blacklistedPiles.Add(match.Entities.Player2.RemoveFromGamePile.EntityID);
        }

        protected override bool applies(OnDemandCompositionLease entityInfo)
        {
            var entity = entityInfo.Entity;

            StatusCache cached;
            if (!cache.TryGetValue(entity, out cached))
            {
                var statusData = entityInfo.Status;
                if (statusData != null)
                {
                    cached = new StatusCache(statusData, entity, status, blacklistedPiles, prefabSize);
                    cache[entity] = cached;    
                }
            }
            return cached != null && cached.Applies;
        }
        
        public override void RemoveEntity(EntityComponent entity)
        {
            cache.Remove(entity);
        }
        
        private sealed class StatusCache
        {
            private readonly HydraStatusData statusData;
            private readonly EntityComponent entity;
            private readonly Statuses status;
            private readonly HashSet<EntityID> pileBlacklist;
            private readonly HydraRenderModeData renderMode;
            private readonly HydraRarityData rarityData;
            private readonly Sizes prefabSize;
            
            public StatusCache(HydraStatusData statusData, EntityComponent entity, Statuses status, HashSet<EntityID> blacklist, Sizes prefabSize)
            {
                this.statusData = statusData;
                this.entity = entity;
                this.status = status;
                this.pileBlacklist = blacklist;
                
                rarityData = entity.GetOne<DataComponent>().Composition.GetOne<HydraRarityData>();
                entity.GetOne(out renderMode);
                
                this.prefabSize = prefabSize;
            }
            
            public bool Applies
            {
                get
                {
                    var hasEpicRarity = rarityData.Rarity == Rarities.Epic;
                    var isBanner = renderMode.CurrentTemplate() == HydraRenderModeData.Templates.Protector;
                
                    var size = Sizes.Small;
                    if (hasEpicRarity || isBanner)
                        size = Sizes.Large;

                    var sizeCondition = size == prefabSize;
 
                    return statusData.Has(status) && entity.Parent != null && !pileBlacklist.Contains(entity.Parent.EntityID) && sizeCondition;
                }
            }
        }
    }
}
