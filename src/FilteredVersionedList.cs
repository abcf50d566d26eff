/*
 * Read-only versioned view over another versioned list that holds the items passing an optional
 * filter, in an optional sort order. updateItems calls Refresh only when the source's version or
 * delegatesVersion differs from the values cached at the last rebuild. Setting Filter or Sort to a
 * different delegate bumps delegatesVersion. Version sums the base version and both cached
 * counters, so it moves whenever a rebuild picks up either change.
 */
using System;
using System.Collections.Generic;
using solnerex.core.collection;
using solnerex.core.data;

public class FilteredVersionedList<T> : ReadOnlyVersionedList<T>
{
    private readonly IVersionedList<T> unfilteredList;
    private readonly List<T> newItems;
    private Predicate<T> _filter;
    private Comparison<T> _sort;

    private ulong cachedUnfilteredVersion;
    private ulong cachedDelegatesVersion;
    /// <summary>
    /// Starts at 1 while cachedDelegatesVersion starts at 0, so the first updateItems call always
    /// rebuilds, even with no filter or sort set.
    /// </summary>
    private ulong delegatesVersion = 1;

    public FilteredVersionedList(IVersionedList<T> listToFilter) : base(new List<T>())
    {
        unfilteredList = listToFilter;
        newItems = new List<T>();
    }

    public Predicate<T> Filter
    {
        private get { return _filter; }
        set
        {
            if (_filter != value)
            {
                _filter = value;
                delegatesVersion++;
            }
        }
    }
    
    public Comparison<T> Sort
    {
        private get { return _sort; }
        set
        {
            if (_sort != value)
            {
                _sort = value;
                delegatesVersion++;
            }
        }
    }
    
    protected override void updateItems()
    {
        base.updateItems();
        if (cachedUnfilteredVersion != unfilteredList.Version || cachedDelegatesVersion != delegatesVersion)
        {
            cachedUnfilteredVersion = unfilteredList.Version;
            cachedDelegatesVersion = delegatesVersion;
            Refresh();
        }
    }

    public override ulong Version
    {
        get { return base.Version + cachedUnfilteredVersion + cachedDelegatesVersion; }
    }
    
    public void Refresh()
    {
        newItems.Clear();
        Int32 count = unfilteredList.Count;
        if (_filter != null)
        {
            for (Int32 i = 0; i < count; i++)
            {
                T item = unfilteredList[i];
                if (Filter(item))
                {
                    newItems.Add(item);
                }
            }
        }
        else
        {
            // With no filter, every source item is copied in source order before the optional
            // sort.
            newItems.AddRange(unfilteredList);
        }
        if (Sort != null)
        {
            newItems.Sort(Sort);
        }
        source.Set(newItems);
    }
}
