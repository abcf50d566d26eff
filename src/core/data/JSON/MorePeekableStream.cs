/*
 * Items are taken lazily from a single enumerator into buffer. Every read goes through Fill, which
 * pulls only as far as the asked position. Pop moves head forward, and the taken front of buffer
 * is cut off once head reaches 1024.
 */
using System;
using System.Collections.Generic;

namespace core.data.JSON
{
    /// <summary>
    /// Reads its items from an enumerator as far as it is peeked or popped.
    /// </summary>
    public sealed class MorePeekableStream<T> : IMorePeekableStream<T>
    {
        private readonly IEnumerator<T> source;
        private readonly List<T> buffer = new List<T>();
        /// <summary>
        /// Index in buffer of the next item to take. Items before it were popped and are kept only
        /// until the cut.
        /// </summary>
        private int head;

        private MorePeekableStream(IEnumerable<T> items)
        {
            this.source = items.GetEnumerator();
        }

        public static MorePeekableStream<T> Create(IEnumerable<T> items)
        {
            return new MorePeekableStream<T>(items);
        }

        public bool IsCompleted
        {
            get { return !Fill(0); }
        }

        public T Peek()
        {
            return PeekAhead(0);
        }

        public T Pop()
        {
            T item = PeekAhead(0);
            // At the source's end nothing is left to take, so Pop returns default(T) and head
            // stays where it is.
            if (head < buffer.Count)
                head++;
            // Drops the items already taken once they pile up.
            if (head >= 1024)
            {
                buffer.RemoveRange(0, head);
                head = 0;
            }
            return item;
        }

        public T PeekAhead(int n)
        {
            return Fill(n) ? buffer[head + n] : default(T);
        }

        public int PeekUntil(Func<T, bool> predicate)
        {
            for (int n = 0; Fill(n); n++)
            {
                if (predicate(buffer[head + n]))
                    return n;
            }
            return -1;
        }

        private bool Fill(int n)
        {
            // For example, with head 3, n 2 and 4 items buffered, this pulls until 6 items are
            // buffered or the source runs dry.
            while (buffer.Count <= head + n && source.MoveNext())
                buffer.Add(source.Current);
            return buffer.Count > head + n;
        }
    }
}
