/*
 * Compares MouseButton values by plain equality and hashes each by its integer value, through one
 * shared instance because the constructor is private.
 */
using System.Collections.Generic;

public sealed class MouseButtonComparer:EqualityComparer<MouseButton>
{
    public static readonly MouseButtonComparer Default = new MouseButtonComparer();

    private MouseButtonComparer() { }

    public override bool Equals(MouseButton x, MouseButton y) { return x == y; }
    public override int GetHashCode(MouseButton obj) { return (int)obj; }
}
