/*
 * Holds the selected data objects in a VersionedSet and reports that set's version as its own.
 */
using System.Collections.Generic;

namespace solnerex.core.layout.itemlist
{
    /// <summary>
    /// An IListSelection kept in a versioned set of the selected data objects.
    /// </summary>
    public class ListSelection : IListSelection
    {
        private readonly VersionedSet<object> selected = new VersionedSet<object>();

        public ulong Version { get { return selected.Version; } }

        public IEnumerable<object> GetSelections()
        {
            return selected;
        }

        public int GetCount()
        {
            return selected.Count;
        }

        public bool IsSelected(object item)
        {
            return selected.Contains(item);
        }

        public void ToggleSelection(object item)
        {
            // Removal is tried first; if the item was absent, Remove returns false and the item is
            // added instead, so each call flips its membership.
            if (!selected.Remove(item))
                selected.Add(item);
        }

        public void Clear()
        {
            selected.Clear();
        }
    }
}
