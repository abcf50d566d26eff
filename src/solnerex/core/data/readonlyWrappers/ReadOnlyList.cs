namespace solnerex.core.data.readonlyWrappers {
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// List is wrapped as is, with no copy, so changes made to a passed List show through.
    /// </summary>
    public class ReadOnlyList<T> : IReadOnlyList<T>
    {
        private readonly List<T> source;

        public ReadOnlyList(List<T> source)
        {
            // Null source becomes an empty list instead of throwing.
            this.source = source ?? new List<T>();
        }

        public T this[Int32 index]
        {
            get { return source[index]; }
        }

        public Int32 Count
        {
            get { return source.Count; }
        }

        /// <summary>
        /// Struct enumerator keeps foreach from boxing.
        /// </summary>
        public List<T>.Enumerator GetEnumerator()
        {
            return source.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return source.GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return source.GetEnumerator();
        }
    }

}
