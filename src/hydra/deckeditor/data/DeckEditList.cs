/*
 * Base for the deck editor's card lists. It forwards items, their comparer and the remembered
 * archetype to an ICardSource, and combines its own version with the source's.
 */
using solnerex.core.archetypes;
using solnerex.core.data.composition;
using System.Collections.Generic;

namespace hydra.deckeditor.data
{
    public abstract class DeckEditList : VersionedDataComponent
    {
        public enum ItemState
        {
            Card,
            Tile
        }

        private readonly ICardSource source;
        /// <summary>
        /// A plain field: setting it does not mark the component dirty.
        /// </summary>
        public bool IsScrolling = false;

        public DeckEditList(ICardSource source)
        {
            this.source = source;
        }

        public IList<DataComposition> Items
        {
            get
            {
                return source.Items;
            }
        }

        public IComparer<DataComposition> ItemComparer
        {
            get
            {
                return source.ItemComparer;
            }
        }

        public override ulong Version
        {
            get
            {
                // Summing the two versions means a change on either side changes the result: an
                // own version of 3 and a source version of 5 give 8, which becomes 9 once the
                // source moves to 6.
                return base.Version + source.Version;
            }
        }

        public ArchetypeID RememberedArchetype
        {
            get
            {
                return source.RememberedArchetype;
            }

            set
            {
                source.RememberedArchetype = value;
            }
        }
    }
}
