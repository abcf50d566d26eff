/*
 * Presents several versioned lists as one read-only list holding each distinct item found in any
 * of them. Every read goes through a property that first resyncs the internal list when the sum of
 * the source versions has changed. A resync removes items that are no longer in any source, then
 * appends source items not yet present, walking the sources in order. Its own version is the
 * internal list's version. Add, Insert, Remove, RemoveAt, Clear and both indexer setters throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace cardinal.src.collections
{
    public class CombinedVersionedList<T> : IVersionedList<T>
    {
        /// <summary>
        /// The source array given to the constructor is kept by reference, not copied.
        /// </summary>
        private readonly IVersionedList<T>[] trackedLists;
        private readonly VersionedList<T> _internalList;
        /// <summary>
        /// Sum of source versions at the last resync; starting at 0 means a first read resyncs
        /// unless the sources' versions also sum to 0.
        /// </summary>
        private ulong lastSeenVersion;

        /// <summary>
        /// Adding versions makes a change in any single source alter the total; example: sources at
        /// 3 and 5 give 8, and an edit moving the first to 4 gives 9, which triggers a resync.
        /// </summary>
        private ulong trackedListsVersion
        {
            get
            {
                ulong version = 0;
                for (int i = 0; i < trackedLists.Length; i++)
                {
                    version += trackedLists[i].Version;
                }

                return version;
            }
        }

        /// <summary>
        /// Every public read, Version included, passes through here, so callers never need an
        /// explicit refresh call to see the sources' current contents.
        /// </summary>
        private VersionedList<T> internalList
        {
            get
            {
                updateInternalList();
                return _internalList;
            }
        }

        public CombinedVersionedList(params IVersionedList<T>[] trackedLists)
        {
            this.trackedLists = trackedLists;
            this._internalList = new VersionedList<T>(null);
        }

        private void updateInternalList()
        {
            // Pruning runs before adding, so surviving items keep their relative order and new
            // items land at the end.
            if (lastSeenVersion != trackedListsVersion)
            {
                lastSeenVersion = trackedListsVersion;
                removeStale();
                addNew();
            }
        }

        private void addNew()
        {
            for (int i = 0; i < trackedLists.Length; i++)
            {
                var trackedList = trackedLists[i];

                for (int j = 0; j < trackedList.Count; j++)
                {
                    var item = trackedList[j];

                    // This check means an item held by two sources, or twice by one, appears only
                    // once.
                    if (!_internalList.Contains(item))
                    {
                        _internalList.Add(item);
                    }
                }
            }
        }

        private void removeStale()
        {
            for (int i = 0; i < _internalList.Count; i++)
            {
                var item = _internalList[i];
                if (!listsContain(item))
                {
                    // Stepping i back after RemoveAt re-examines the index that the following item
                    // shifted into.
                    _internalList.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Stops at the first source that holds the item; with no sources it returns false, so the
        /// pruning step would remove everything.
        /// </summary>
        private bool listsContain(T item)
        {
            bool contains = false;
            for (int i = 0; i < trackedLists.Length; i++)
            {
                var trackedList = trackedLists[i];
                contains = trackedList.Contains(item);
                if (contains)
                {
                    break;
                }
            }

            return contains;
        }

        #region IVersionedList Impl

        public int Count
        {
            get { return internalList.Count; }
        }

        public T[] ToArray()
        {
            return internalList.ToArray();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Read Only Implementation

        public ReadOnlyVersionedList<T> AsReadOnly
        {
            get { return internalList.AsReadOnly; }
        }

        public List<T> GetRange(int index, int count)
        {
            return internalList.GetRange(index, count);
        }


        IVersionedList IVersionedList.AsReadOnly { get { return this.internalList.AsReadOnly; } }
        #endregion

        #region IVersionedModel Impl

        /// <summary>
        /// Because the getter resyncs first, a caller polling Version sees a new value as soon as a
        /// source change alters the merged contents.
        /// </summary>
        public ulong Version
        {
            get { return internalList.Version; }
        }


        #endregion

        #region System.Collections.IList

        public int Add(object value) { throw new NotSupportedException(); }
        /// <summary>
        /// A value that is not a T makes the cast throw.
        /// </summary>
        public bool Contains(object value) { return internalList.Contains((T)value); }
        public int IndexOf(object value) { return internalList.IndexOf((T)value); }
        public void Insert(int index, object value) { throw new NotSupportedException(); }

        public bool IsFixedSize { get { return false; } }
        /// <summary>
        /// Read-only but not fixed size, since its length follows the sources.
        /// </summary>
        public bool IsReadOnly { get { return true; } }

        public void Remove(object value) { throw new NotSupportedException(); }
        public void RemoveAt(int index) { throw new NotSupportedException(); }

        public IEnumerator GetEnumerator() { return internalList.GetEnumerator(); }

        #endregion

        #region System.Collections.Generic.IList<T>

        public int IndexOf(T item) { return internalList.IndexOf(item); }
        public void Insert(int index, T item) { throw new NotSupportedException(); }

        public void Add(T item) { throw new NotSupportedException(); }
        public bool Contains(T item) { return internalList.Contains(item); }
        public void CopyTo(T[] array, int arrayIndex) { internalList.CopyTo(array, arrayIndex); }
        public bool Remove(T item) { throw new NotSupportedException(); }
        IEnumerator<T> IEnumerable<T>.GetEnumerator() { return this.internalList.GetEnumerator(); }

        Array IVersionedList.ToArray()
        {
            return this.internalList.ToArray();
        }

        object IList.this[int index]
        {
            get { return this.internalList[index]; }
            set { throw new NotSupportedException(); }
        }

        public T this[int index]
        {
            get { return this.internalList[index]; }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region System.Collections.ICollection

        public void CopyTo(Array array, int index)
        {
            throw new NotImplementedException();
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
