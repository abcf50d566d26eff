/*
 * Stores up to 32 boolean flags as bits of one uint, kept in a VersionedProperty that is given
 * markDirty. Subclasses create their Flag instances through initValues, and each Flag holds a
 * single-bit mask. Set, Unset and Clear change bits, while equality and hashing compare only the
 * bit pattern.
 */
using System;
using solnerex.core;
using UnityEngine;

public abstract class Flags<T> : VersionedModel where T : Flags<T>
{
    public class Flag
    {
        public readonly uint Value;
        /// <summary>
        /// Shift 3 gives the mask 1 &lt;&lt; 3 = 8.
        /// </summary>
        public Flag(int shift) { Value = 1U << shift; }
    }

    private readonly VersionedProperty<uint> _flags;

    public Flags()
    {
        _flags = new VersionedProperty<uint>(markDirty);
    }

    protected static Flag[] initValues(uint size)
    {
        // Sizes up to 32 pass, giving shifts 0 through 31; a size of 33 throws.
        if (size > 32) throw new Exception("Size must be less than 32");
        Flag[] values = new Flag[size];
        for (int i = 0; i < size; i++)
            values[i] = new Flag(i);
        return values;
    }

    private uint flags { get { return _flags.Value; } set { _flags.Value = value; } }

    /// <summary>
    /// With flags 0b1010, a mask of 2 gives nonzero and true, while a mask of 4 gives 0 and false.
    /// </summary>
    public bool IsSet(Flag flag) { return (flags & flag.Value) != 0;}
    public void Set(Flag flag) { Set(flag, true); }
    public void Unset(Flag flag) { Set(flag, false); }
    public void Set(Flag flag, bool value)
    {
        // Setting ORs the mask in. Unsetting ANDs with its complement, so 0b1010 with mask 2
        // becomes 0b1000 and other bits are kept.
        if (value)
            flags |= flag.Value;
        else
            flags &= ~flag.Value;
    }
    public void Clear() { flags = 0; }

    public override bool Equals(object obj)
    {
        if (!(obj is Flags<T>))
            return false;
        return Equals(this, (Flags<T>)obj);
    }

    /// <summary>
    /// Two nulls compare equal and one null compares unequal. Otherwise only the bits matter, not
    /// object identity.
    /// </summary>
    protected static bool Equals(Flags<T> id1, Flags<T> id2)
    {
        if (ReferenceEquals(id1, id2))
            return true;

        if (ReferenceEquals(null, id1) || ReferenceEquals(null, id2))
            return false;

        return id1.flags == id2.flags;
    }

    public override int GetHashCode()
    {
        return flags.GetHashCode();
    }

    public static bool operator ==(Flags<T> id1, Flags<T> id2)
    {
        return Equals(id1, id2);
    }

    public static bool operator !=(Flags<T> id1, Flags<T> id2)
    {
        return !Equals(id1, id2);
    }

}
