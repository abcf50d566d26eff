/*
 * Exposes the player's rank progression and cached legend rank from two nullable attributes,
 * reading 0 where an attribute has no value. Version adds both attributes' versions to the base
 * version, so a change in either attribute changes the component's Version.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using hydra.attributes;
using System;

namespace cardinal.src.ranked
{
    public class CurrentRankData : VersionedDataComponent
    {
        private readonly ReadOnlyAttribute<uint?> rankProgress;
        private readonly ReadOnlyAttribute<uint?> cachedLegendRank;

        /// <summary>
        /// Looks up the RankedSystemProgression and CachedLegendRank attributes and hands them to
        /// the other constructor.
        /// </summary>
        public CurrentRankData(ReadOnlyAttributes attributes)
            : this(attributes.GetAttribute<uint?>(HydraAttributes.RankedSystemProgression),
                attributes.GetAttribute<uint?>(HydraAttributes.CachedLegendRank))
        {
        }

        public CurrentRankData(ReadOnlyAttribute<uint?> rankProgress, ReadOnlyAttribute<uint?> cachedLegendRank)
        {
            this.rankProgress = rankProgress;
            this.cachedLegendRank = cachedLegendRank;
        }

        public uint RankProgress
        {
            get
            {
                uint? val = rankProgress.Value;
                // A null value reads as 0, so callers cannot tell a missing progression from zero
                // progression.
                return val == null ? 0 : val.Value;
            }
        }

        public uint CachedLegendRank
        {
            get
            {
                uint? val = cachedLegendRank.Value;
                return val == null ? 0 : val.Value;
            }
        }

        public override ulong Version
        {
            get { return base.Version + rankProgress.Version + cachedLegendRank.Version; }
        }

        
    }
}
