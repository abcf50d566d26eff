using System.Collections.Generic;

/// <summary>
/// A set that tracks changes through its Version.
/// </summary>
public interface IVersionedSet<T> : IVersionedModel, ICollection<T> {
    new IEnumerator<T> GetEnumerator();
}
