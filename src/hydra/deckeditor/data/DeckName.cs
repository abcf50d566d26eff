/*
 * Abstract deck-name data: subclasses supply Name, and whether renaming is allowed is fixed at
 * construction.
 */
using solnerex.core.data;
using solnerex.core.data.composition;

namespace hydra.deckeditor.data
{
    public abstract class DeckName : VersionedDataComponent
    {
        public readonly bool AllowRename;

        protected DeckName(bool allowRename)
        {
            AllowRename = allowRename;
        }

        public abstract string Name { get; }
    }
}
