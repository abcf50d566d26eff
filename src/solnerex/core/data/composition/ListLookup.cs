using System.Collections.Generic;

namespace solnerex.core.data.composition
{
    /// <summary>
    /// A list of items as a data component, so the list can be looked up in a composition by its
    /// type. Subclasses say where the items live.
    /// </summary>
    public abstract class ListLookup<T> : VersionedDataComponent
    {
        protected abstract IList<T> list { get; }

        public IList<T> List => list;
    }
}
