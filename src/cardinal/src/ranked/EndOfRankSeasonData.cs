/*
 * Wraps the end-of-season pending rewards attribute. It reports the previous progression and
 * legend rank that the rewards carry, and lets the reward display be claimed once. Both reads
 * return 0 while no rewards are pending.
 */
using cardinal.src.ranked.messages;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using hydra.attributes;

namespace cardinal.src.ranked
{
    public class EndOfRankSeasonData : VersionedDataComponent
    {
        private readonly ReadOnlyAttribute<RankedRewardsDef> pendingRewards;
        private bool consumed;

        public EndOfRankSeasonData(ReadOnlyAttributes attributes)
            : this(attributes.GetAttribute<RankedRewardsDef>(HydraAttributes.PendingRankedRewards))
        {
        }

        public EndOfRankSeasonData(ReadOnlyAttribute<RankedRewardsDef> pendingRewards)
        {
            this.pendingRewards = pendingRewards;
        }

        /// <summary>
        /// Returns true only on the first call, and only if rewards are pending at that moment. The
        /// flag is set either way, so a call made before rewards arrive uses up the single display.
        /// </summary>
        public bool TryConsumeRewardDisplay()
        {
            bool shouldDisplay = !consumed && pendingRewards.Value != null;
            consumed = true;
            return shouldDisplay;
        }

        public uint RankProgression
        {
            get {
                return pendingRewards.Value != null ? pendingRewards.Value.PrevProgression : 0;
            }
        }

        public uint LegendRank { 
            get {
                return pendingRewards.Value != null ? pendingRewards.Value.PrevLegendRank : 0;
            }
        }

        public override ulong Version
        {
            get { return base.Version + pendingRewards.Version; }
        }

        
    }
}
