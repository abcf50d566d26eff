/*
 * Works out an entity's display name and, while doing so, whether its current stats or keywords
 * differ from the base archetype's, which the static ApplyMarkup extension then uses to wrap a
 * caller's text in a raised or lowered format. EntityNameLookup caches both results behind version
 * numbers: name() refreshes the archetype's stat attributes when the archetype id version moves,
 * and redoes the markup decision when the summed stat version or the base name changes.
 * AppliedMarkup changes only inside name(), so ApplyMarkup reflects whatever the most recent name
 * computation decided. Version adds the base, archetype id and stat versions so subscribers see
 * any change that could alter either result.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using cardinal.src.data;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using hydra.attributes;
using hydra.enums;
using System.Linq;

namespace cardinal.data
{
    public class EntityNameLookup : NameData
    {
        /// <summary>
        /// Starts as NONE, the enum's default, and is reset to NONE at the start of every
        /// recomputation in name().
        /// </summary>
        public Markup AppliedMarkup { get; private set; }

        private readonly IAttribute<ArchetypeID> archetypeAttr;
        private readonly IAttribute<SuppressEffects[]> suppressEffectsAttr;
        private readonly IAttribute<int?> strengthAttr;
        private readonly IAttribute<int?> healthAttr;
        private readonly IAttribute<int?> bonusStrengthAttr;
        private readonly IAttribute<int?> bonusHealthAttr;
        private readonly IAttribute<bool?> inPlayAttr;

        /// <summary>
        /// These archetype stat attributes stay null until updateReferencedArch finds the
        /// archetype; they are read only when referencedArchetypeFound is true.
        /// </summary>
        private IAttribute<int?> archStrengthAttr;
        private IAttribute<int?> archHealthAttr;
        private IAttribute<int?> archBonusStrengthAttr;
        private IAttribute<int?> archBonusHealthAttr;
        private Archetypes archetypes;
        private HydraEntityKeywordData keywordData;

        /// <summary>
        /// Both cache versions start at zero, so the first name() call recomputes unless the
        /// matching versions are also zero and the base name equals the null displayName.
        /// </summary>
        private ulong archIDVersion;
        private ulong lastStatsVersion;
        private string displayName;
        private bool referencedArchetypeFound;

        public EntityNameLookup(ReadOnlyAttributes entity) : this(entity.GetAttribute(HydraAttributes.ArchID), entity.GetAttribute(HydraAttributes.HydraSuppressEffectList), entity.GetAttribute(HydraAttributes.HydraStrength), entity.GetAttribute(HydraAttributes.HydraHealth), entity.GetAttribute(HydraAttributes.HydraStrengthBonus),
                                  entity.GetAttribute(HydraAttributes.HydraHealthBonus), entity.GetAttribute(HydraAttributes.InPlay), entity.GetAttribute(HydraAttributes.Name))
        {}

        /// <summary>
        /// Archetypes is looked up here, once per instance, and its Initialized flag is checked on
        /// each name() call.
        /// </summary>
        public EntityNameLookup(IAttribute<ArchetypeID> archetypeAttr, IAttribute<SuppressEffects[]> suppressEffectsAttr, IAttribute<int?> strengthAttr, IAttribute<int?> healthAttr, IAttribute<int?> bonusStrengthAttr,
                                IAttribute<int?> bonusHealthAttr, IAttribute<bool?> inPlayAttr, IAttribute<LocalizableText> nameAttr) : base(nameAttr)
        {
            this.archetypeAttr = archetypeAttr;
            this.suppressEffectsAttr = suppressEffectsAttr;
            this.strengthAttr = strengthAttr;
            this.healthAttr = healthAttr;
            this.bonusStrengthAttr = bonusStrengthAttr;
            this.bonusHealthAttr = bonusHealthAttr;
            this.inPlayAttr = inPlayAttr;
            archetypes = Archetypes.Find();
        }

        protected override void attaching(DataComposition composition)
        {
            // keywordData comes from the composition, so name() and Version need this component
            // attached first.
            keywordData = composition.GetOne<HydraEntityKeywordData>();
        }

        public override DataComponent Clone()
        {
            // The clone shares the same attribute objects but starts with empty caches and no
            // keywordData, so it has to be attached to a composition before use.
            return new EntityNameLookup(this.archetypeAttr, this.suppressEffectsAttr, this.strengthAttr, this.healthAttr, this.bonusStrengthAttr, this.bonusHealthAttr, this.inPlayAttr, this.nameAttr);
        }

        ~EntityNameLookup()
        {
            keywordData = null;
        }

        protected override string name()
        {
            // The returned name is always the base name; only AppliedMarkup depends on the stat
            // comparison.
            var baseName = base.name();
            // The archetype's base stats are looked up again only when the archetype id attribute
            // changes and the archetypes are initialized.
            if (archetypes.Initialized && archetypeAttr.Value != null && archIDVersion != archetypeAttr.Version)
            {
                updateReferencedArch();
            }

            // Read once so the value compared and the value stored come from the same sum.
            var currentStatsVersion = statsVersion;
            // Name and markup are worked out again only when the base name or a stat,
            // suppression, in-play or keyword version changes; otherwise the cached name and
            // markup are returned.
            if (currentStatsVersion != lastStatsVersion || displayName != baseName)
            {
                lastStatsVersion = currentStatsVersion;
                displayName = baseName;
                AppliedMarkup = Markup.NONE;
                // Markup applies only when the entity is not in play, including when the in-play
                // value is null.
                if (inPlayAttr.Value == null || !inPlayAttr.Value.Value)
                {
                    // Placeholder entities never get markup. Comparisons of int? values are false
                    // when either side is null, so a missing stat never counts as raised or
                    // lowered.
                    if (referencedArchetypeFound && !isPlaceholderEntity())
                    {
                        // Added keywords or any stat above the archetype's gives ModUp, which wins
                        // over any lowered stat.
                        if (keywordData.HasAddedKeywords || (strengthAttr.Value > archStrengthAttr.Value ||
                                                              healthAttr.Value > archHealthAttr.Value ||
                                                              bonusStrengthAttr.Value > archBonusStrengthAttr.Value ||
                                                              bonusHealthAttr.Value > archBonusHealthAttr.Value))
                        {
                            // For example, archetype strength 3 and current strength 4 gives
                            // ModUp, even if health is below the archetype's.
                            AppliedMarkup = Markup.ModUp;
                        }
                        else if (!isSilencedAndNotModified() && ( strengthAttr.Value < archStrengthAttr.Value ||
                                                            healthAttr.Value < archHealthAttr.Value ||
                                                            bonusStrengthAttr.Value < archBonusStrengthAttr.Value ||
                                                            bonusHealthAttr.Value < archBonusHealthAttr.Value))
                        {
                            // For example, archetype strength 3 and current strength 2 with no
                            // other stat raised gives ModDown, unless the entity is silenced with
                            // no added keywords, in which case it stays NONE.
                            AppliedMarkup = Markup.ModDown;
                        }
                    }
                }
            }

            return displayName;
        }

        /// <summary>
        /// True for a silenced entity that has gained no keywords; name() uses this to keep such an
        /// entity from showing ModDown.
        /// </summary>
        private bool isSilencedAndNotModified()
        {
            return suppressEffectsAttr.Value != null && suppressEffectsAttr.Value.Contains(SuppressEffects.Silence)
                   && !keywordData.HasAddedKeywords;
        }

        private bool isPlaceholderEntity()
        {
            return suppressEffectsAttr.Value != null && suppressEffectsAttr.Value.Contains(SuppressEffects.PlaceholderEntity);
        }

        private void updateReferencedArch()
        {
            ArchetypeComponent originalArch;
            // A hit replaces all four archetype stat attributes together, so the comparisons in
            // name() always use values from one archetype.
            if (archetypes.All.TryGetValue(archetypeAttr.Value, out originalArch))
            {
                archStrengthAttr = originalArch.GetAttribute(HydraAttributes.HydraStrength);
                archHealthAttr = originalArch.GetAttribute(HydraAttributes.HydraHealth);
                archBonusHealthAttr = originalArch.GetAttribute(HydraAttributes.HydraHealthBonus);
                archBonusStrengthAttr = originalArch.GetAttribute(HydraAttributes.HydraStrengthBonus);
                referencedArchetypeFound = true;
            }
            else
            {
                // When the archetype is missing, referencedArchetypeFound goes false and name()
                // leaves the markup at NONE.
                UnityEngine.Debug.LogWarningFormat("Can't find original archetype {0} for entity when generating name", archetypeAttr.Value);
                referencedArchetypeFound = false;
            }
            // Stored in both branches, so a missing archetype is looked up and warned about only
            // once per change of the archetype id.
            archIDVersion = archetypeAttr.Version;
        }

        private ulong statsVersion { get
        {
            // Covers the inputs of the markup decision except the archetype id, which is versioned
            // separately.
            var version = strengthAttr.Version +
                          healthAttr.Version +
                          suppressEffectsAttr.Version +
                          bonusHealthAttr.Version +
                          bonusStrengthAttr.Version +
                          inPlayAttr.Version +
                          keywordData.Version;
            // A change in any of these inputs changes the sum, which makes name() recompute the
            // markup.
            return version;
        } }

        /// <summary>
        /// Includes the archetype id version so a new archetype invalidates subscribers even before
        /// name() refreshes the archetype's stats.
        /// </summary>
        public override ulong Version { get { return base.Version + archetypeAttr.Version + this.statsVersion; } }

        public enum Markup
        {
            NONE,
            ModUp,
            ModDown
        }
    }

    public static class NameMarkup
    {
        public struct MarkupData
        {
            public readonly string OriginalText;
            public readonly string ModUpFormat;
            public readonly string ModDownFormat;

            public MarkupData(string originalText, string modUpFormat, string modDownFormat)
            {
                this.OriginalText = originalText;
                this.ModUpFormat = modUpFormat;
                this.ModDownFormat = modDownFormat;
            }
        }

        /// <summary>
        /// Non-entity lookups and the NONE markup return the text unchanged.
        /// </summary>
        public static string ApplyMarkup(this NameData lookup, MarkupData markup)
        {
            // The formats take the original text as their {0} argument; for example a ModUp format
            // of "+{0}" turns "Ogre" into "+Ogre".
            string fullString = markup.OriginalText;

            // Any other NameData falls through and returns the original text unchanged.
            EntityNameLookup entityLookup = lookup as EntityNameLookup;
            if (entityLookup != null)
            {
                if (entityLookup.AppliedMarkup == EntityNameLookup.Markup.ModUp)
                {
                    fullString = string.Format(markup.ModUpFormat, fullString);
                }
                else if (entityLookup.AppliedMarkup == EntityNameLookup.Markup.ModDown)
                {
                    fullString = string.Format(markup.ModDownFormat, fullString);
                }
            }

            return fullString;
        }
    }
}
