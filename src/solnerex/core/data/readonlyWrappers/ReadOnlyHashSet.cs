/*
 * Read-only ICollection view over a HashSet. Contains, CopyTo, Count and enumeration read the set,
 * while Add, Remove and Clear, reachable only through the interface, throw NotSupportedException.
 * The HashSet constructor keeps the caller's set by reference, so later changes show through, and
 * it turns null into an empty set. The other constructors build a fresh set from data, a comparer,
 * or both.
 */
namespace solnerex.core.data.readonlyWrappers {
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class ReadOnlyHashSet<T> : ICollection<T>
    {
        private readonly HashSet<T> source;

        public ReadOnlyHashSet(HashSet<T> source)
        {
            this.source = source ?? new HashSet<T>();
        }
        
        /// <summary>
        /// A HashSet argument binds to the constructor above and is shared, while any other
        /// sequence binds here and is copied with its duplicates dropped.
        /// </summary>
        public ReadOnlyHashSet(IEnumerable<T> data) : this(new HashSet<T>(data))
        {}

        public ReadOnlyHashSet(params T[] data) : this((IEnumerable<T>)data)
        {}
        
        public ReadOnlyHashSet() : this(new HashSet<T>())
        {}
        
        public ReadOnlyHashSet(IEqualityComparer<T> comparer) : this(new HashSet<T>(comparer))
        {}
        
        public ReadOnlyHashSet(IEqualityComparer<T> comparer, params T[] data) : this(new HashSet<T>(data, comparer))
        {}

        public Boolean Contains(T item)
        {
            return source.Contains(item);
        }

        public void CopyTo(T[] array, Int32 arrayIndex)
        {
            source.CopyTo(array, arrayIndex);
        }
        
        public Int32 Count
        {
            get
            {
                return source.Count;
            }
        }

        /// <summary>
        /// Returns the struct enumerator so that foreach avoids boxing; the interface versions
        /// below box the same enumerator.
        /// </summary>
        public HashSet<T>.Enumerator GetEnumerator()
        {
            return source.GetEnumerator();
        }

        void ICollection<T>.Add(T item)
        {
            throw ReadOnlyException;
        }

        Boolean ICollection<T>.Remove(T item)
        {
            throw ReadOnlyException;
        }

        void ICollection<T>.Clear()
        {
            throw ReadOnlyException;
        }

        Boolean ICollection<T>.IsReadOnly
        {
            get { return true; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return source.GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return source.GetEnumerator();
        }

        protected NotSupportedException ReadOnlyException
        {
            get { return new NotSupportedException("Write operations not supported."); }
        }
    }

}
