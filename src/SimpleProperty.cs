using System;

/// <summary>
/// A VersionedProperty that holds a plain value and calls back when it changes.
/// </summary>
public class SimpleProperty<T> : VersionedProperty<T> {
    public SimpleProperty(Action changed, T value = default(T)) : base(changed, value) {
    }
}
