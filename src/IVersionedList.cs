using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A list that tracks changes through its Version.
/// </summary>
public interface IVersionedList : IVersionedModel, IList {
    IVersionedList AsReadOnly { get; }

    Array ToArray();
}

public interface IVersionedList<T> : IVersionedList, IList<T> {
    new ReadOnlyVersionedList<T> AsReadOnly { get; }

    new T[] ToArray();

    List<T> GetRange(int index, int count);

    new int Count { get; }

    new T this[int index] { get; set; }
}
