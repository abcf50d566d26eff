/*
 * Exposes a scenario's lane-rules text, its left and right lane size modifiers and a list of lane
 * previews. Its version is the sum of its own version and those of the three attributes. The Lanes
 * and HasGlobalRule getters call update first. update clears the list and resets the flag whenever
 * that combined version differs from the last one it saw. getPreview builds a preview model from a
 * rule and a size.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using cardinal.src.campaign.data;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;
using hydra.campaign.messages.incoming;
using hydra.attributes;


namespace cardinal.src.campaign.data
{
    public class ScenarioLanesData : VersionedDataComponent
    {
        public readonly ReadOnlyAttribute<LocalizableText> laneRules;
        private readonly ReadOnlyAttribute<int?> leftSize;
        private readonly ReadOnlyAttribute<int?> rightSize;
        private readonly List<LanePreviewModel> mutableLanes;
        /// <summary>
        /// A read-only view over mutableLanes, so callers see every later change to the list but
        /// cannot modify it themselves.
        /// </summary>
        private readonly ReadOnlyCollection<LanePreviewModel> unsafeLanes;
        private bool hasGlobalRule;
        private const int DEFAULT_LANE_SIZE = 4;
        /// <summary>
        /// The last version update acted on. It starts at 0, so the first read resets state unless
        /// the combined version is also 0.
        /// </summary>
        private ulong cached;

        public ScenarioLanesData(ReadOnlyAttributes attributes)
        {
            laneRules = attributes.GetAttribute<LocalizableText>(HydraAttributes.HydraScenarioRules);
            leftSize = attributes.GetAttribute<int?>(HydraAttributes.HydraLeftLaneSizeMod);
            rightSize = attributes.GetAttribute<int?>(HydraAttributes.HydraRightLaneSizeMod);
            mutableLanes = new List<LanePreviewModel>();
            unsafeLanes = mutableLanes.AsReadOnly();
        }

        public ReadOnlyCollection<LanePreviewModel> Lanes
        {
            get
            {
                update();
                return unsafeLanes;
            }
        }

        public bool HasGlobalRule
        {
            get
            {
                update();
                return hasGlobalRule;
            }
        }

        private void update()
        {
            if (cached != Version)
            {
                cached = Version;

                hasGlobalRule = false;
                mutableLanes.Clear();
            }
        }

        private LanePreviewModel getPreview(HydraScenarioRule rule, int size)
        {
            LanePreviewModel preview = new LanePreviewModel();
            preview.Size = size;
            preview.Description = new LocalizedString();
            // With a null rule, the preview keeps only its size and an empty description, and its
            // type and image stay at their defaults.
            if (rule != null)
            {
                preview.RuleType = rule.RuleType;
                preview.Description.Set(rule.Description);
                preview.Image = rule.Icon;
            }
            return preview;
        }

        public override ulong Version
        {
            get
            {
                // A change in any of the four versions changes the sum. For example, versions 3,
                // 1, 0 and 2 give 6.
                return base.Version + laneRules.Version + leftSize.Version + rightSize.Version;
            }
        }
    }
}
