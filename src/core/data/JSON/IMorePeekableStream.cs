using System;
using JsonFx.IO;

namespace core.data.JSON
{
    /// <summary>
    /// A stream that can look past its next item without taking anything.
    /// </summary>
    public interface IMorePeekableStream<T> : IStream<T>
    {
        /// <summary>
        /// The item n places ahead; PeekAhead(0) is Peek().
        /// </summary>
        T PeekAhead(int n);

        /// <summary>
        /// How many places ahead the first item matching the predicate is, or -1 if none is.
        /// </summary>
        int PeekUntil(Func<T, bool> predicate);
    }
}
