using System;
using System.Collections.Generic;

/// <summary>
/// A value that calls its owner's change callback (usually markDirty) when set to a different
/// value.
/// </summary>
public class VersionedProperty<T> {
    private readonly Action changed;
    private T value;

    public VersionedProperty(Action changed, T value = default(T)) {
        this.changed = changed;
        this.value = value;
    }

    public T Value {
        get { return value; }
        set {
            if (!EqualityComparer<T>.Default.Equals(this.value, value)) {
                this.value = value;
                changed();
            }
        }
    }
}
