/*
 * Data component joining a rarity filter and a level-up filter and reporting whether either is
 * active. AnySelected and Version both refresh a cached flag lazily: when the sum of the two
 * filter versions changes, the flag is recomputed, and the component is marked dirty only if the
 * flag flipped.
 */
using solnerex.core.data.composition;
using hydra.deckeditor.data;

namespace cardinal.src.deckEditor.composition.filters
{
    public class AdvancedFilters : VersionedDataComponent
    {
        private readonly RarityFilter rarity;
        private readonly LevelUpFilter levelUp;

        private bool anySelected;
        /// <summary>
        /// Version sum seen at the last check. For example, versions 3 and 5 give 8; a change to 4
        /// and 5 gives 9 and forces a recompute.
        /// </summary>
        private ulong cached;

        public AdvancedFilters(RarityFilter rarity, LevelUpFilter levelUp)
        {
            this.rarity = rarity;
            this.levelUp = levelUp;
        }

        public bool AnySelected
        {
            get
            {
                updateAny();
                return anySelected;
            }
        }

        private void updateAny()
        {
            var any = rarity.Version + levelUp.Version;
            if (cached != any)
            {
                cached = any;
                // Active when at least one rarity is chosen or the level-up filter is on.
                var current = rarity.Count > 0 || levelUp.Activated;
                if (anySelected != current)
                {
                    anySelected = current;
                    markDirty();
                }
            }
        }

        public DataComposition FilterComposition
        {
            get { return rarity.Composition; }
        }

        public override ulong Version
        {
            get
            {
                // Refreshing first means a reader polling Version sees the bump from markDirty
                // when the flag changed.
                updateAny();
                return base.Version;
            }
        }
    }
}
