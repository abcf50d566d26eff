using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.layout.itemlist
{
    /// <summary>
    /// The data shown by a list and its selection. Version changes when either does, so views of the
    /// list (instantiators, animators) rebuild.
    /// </summary>
    public class ItemList : MonoBehaviour, IVersionedModel
    {
        private readonly List<object> data = new List<object>();
        private readonly ListSelection selection = new ListSelection();
        private ulong dataVersion = 1;

        public IList Data { get { return data; } }

        public IListSelection Selection { get { return selection; } }

        public ulong Version { get { return dataVersion + selection.Version; } }

        /// <summary>
        /// Replaces the list's data with the items of the enumerable; null leaves the list empty.
        /// </summary>
        public void SetData(IEnumerable items)
        {
            data.Clear();
            if (items != null)
            {
                foreach (object item in items)
                    data.Add(item);
            }
            ++dataVersion;
        }
    }
}
