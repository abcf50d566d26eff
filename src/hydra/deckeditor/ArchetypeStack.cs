/*
 * Holds one archetype with a copy count and serves both through ICardStack's GetItem and GetCount.
 * Version starts at 1, so a reader can compare it with a value it stored earlier to notice a
 * change.
 */
using cardinal.card.data;
using solnerex.core.archetypes;
using solnerex.core.data.composition;

namespace hydra.deckeditor
{
    /// <summary>
    /// One archetype and how many copies of it a list holds. A change of Count raises Version.
    /// </summary>
    public class ArchetypeStack : DataComponent, ICardStack, IVersionedModel
    {
        public readonly ArchetypeComponent Archetype;

        private int count;
        private ulong version = 1;

        public ArchetypeStack(ArchetypeComponent archetype, int count)
        {
            this.Archetype = archetype;
            // Setting count here does not raise Version.
            this.count = count;
        }

        public int Count
        {
            get { return count; }
            internal set
            {
                // An equal value changes nothing: with count 3 and Version 1, setting 3 keeps
                // Version 1, while setting 4 gives Version 2.
                if (count != value)
                {
                    count = value;
                    version++;
                }
            }
        }

        public ulong Version
        {
            get { return version; }
        }

        public DataComposition GetItem()
        {
            return Archetype.Composition;
        }

        public int GetCount()
        {
            return count;
        }

        public override string ToString()
        {
            return string.Format("ArchetypeStack({0} x {1})", Archetype.ArchetypeID, count);
        }
    }
}
