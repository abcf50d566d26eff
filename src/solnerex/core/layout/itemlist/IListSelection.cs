using System.Collections.Generic;

namespace solnerex.core.layout.itemlist
{
    /// <summary>
    /// The selected data objects of a list; Version changes whenever the selection does.
    /// </summary>
    public interface IListSelection : IVersionedModel
    {
        IEnumerable<object> GetSelections();
        int GetCount();
        bool IsSelected(object item);
        void ToggleSelection(object item);
        void Clear();
    }
}
