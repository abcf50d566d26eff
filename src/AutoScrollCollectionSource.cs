/*
 * Reports a chosen archetype's position as the last modified index, so the collection view scrolls
 * to it. With no target set, the base class's value is used.
 */
using solnerex.core.archetypes;
using solnerex.core.ids;
using hydra.deckeditor;
using hydra.deckeditor.data;

public class AutoScrollCollectionSource : CollectionSource
{
    private ArchetypeID scrollToArchetype;

    public AutoScrollCollectionSource(IArchetypeStacks collection, bool sorted, params DeckEditFilter[] filters)
        :base(collection, sorted, filters)
    { }

    public void SetAutoScroll(ArchetypeID archID)
    {
        if (scrollToArchetype != archID)
        {
            scrollToArchetype = archID;
        }
    }

    protected override int lastModifiedIndex
    {
        // The result is whatever IndexOf returns for the target, even if the target is not in the
        // collection.
        get { return (scrollToArchetype != null) ? IndexOf(scrollToArchetype) : base.lastModifiedIndex; }
    }
}
