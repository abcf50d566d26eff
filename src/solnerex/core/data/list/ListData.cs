using System.Collections.Generic;
using solnerex.core.data.composition;

namespace solnerex.core.data.list
{
    /// <summary>
    /// A list of items as a data component. Null items give an empty list.
    /// </summary>
    public class ListData<T> : ListLookup<T>
    {
        public new readonly IVersionedList<T> List;

        public ListData(IEnumerable<T> items)
        {
            this.List = new VersionedList<T>(items);
        }

        protected override IList<T> list { get { return List; } }

        /// <summary>
        /// Adds the list's version, so list changes reach subscribers of this data.
        /// </summary>
        public override ulong Version { get { return base.Version + List.Version; } }
    }
}
