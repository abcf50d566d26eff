/*
 * Wraps a Queue<T> and calls the inherited markDirty after each operation that changes its
 * contents. Peek, Contains, Count and enumeration leave the dirty state alone.
 */
using System.Collections;
using System.Collections.Generic;

namespace solnerex.core.data
{
    public class VersionedQueue<T> : VersionedModel, IEnumerable<T>, ICollection
    {
        readonly Queue<T> queue;

        public VersionedQueue() => queue = new Queue<T>();

        public T Dequeue()
        {
            // On an empty queue, Queue<T>.Dequeue throws InvalidOperationException, so markDirty
            // is not reached and the failed call records no change.
            var result = queue.Dequeue();
            markDirty();
            return result;
        }

        public T Peek() => queue.Peek();

        public void Enqueue(T item)
        {
            queue.Enqueue(item);
            markDirty();
        }

        public void Clear()
        {
            // Clearing an already empty queue skips markDirty, so it does not count as a change.
            if (Count > 0)
            {
                queue.Clear();
                markDirty();
            }
        }

        public bool Contains(T item) => queue.Contains(item);

        /// <summary>
        /// Only capacity shrinks here and the contents stay the same, so nothing is marked dirty.
        /// </summary>
        public void TrimExcess() => queue.TrimExcess();

        public int Count => queue.Count;

        public IEnumerator<T> GetEnumerator() => queue.GetEnumerator();

        void ICollection.CopyTo(System.Array array, int index) => ((ICollection)queue).CopyTo(array, index);

        bool ICollection.IsSynchronized => ((ICollection)queue).IsSynchronized;

        object ICollection.SyncRoot => ((ICollection)queue).SyncRoot;

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
