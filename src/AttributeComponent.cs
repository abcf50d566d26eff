/*
 * Wraps one attribute as a data component and forwards Value and Version straight to it. The
 * explicit interface members return the same attribute and value to callers that hold only the
 * generic or non-generic IAttributeComponent.
 */
using System;
using solnerex.core.attributes;
using solnerex.core.data.composition;

/// <summary>
/// A data component containing a single attribute of generic type T.
/// </summary>
/// <typeparam name="T">The type of the attribute's value.</typeparam>
public class AttributeComponent<T> : DataComponent, IAttributeComponent<T>
{
    public readonly IAttribute<T> Attribute;

    /// <summary>
    /// A null attribute throws here, so Value and Version can dereference Attribute without checks.
    /// </summary>
    protected AttributeComponent(IAttribute<T> attribute)
    {
        if (attribute == null)
        {
            throw new ArgumentNullException();
        }
        Attribute = attribute;
    }

    public T Value { get { return Attribute.Value; } }

    /// <summary>
    /// Virtual, so a subclass can fold more state into the version than the attribute's own.
    /// </summary>
    public virtual ulong Version { get { return Attribute.Version; } }

    #region necessary for type-less interfaces and functions. Attribute properties cannot be covariant, so

    /// <summary>
    /// Returns the value as object, boxing it when T is a value type.
    /// </summary>
    object IAttributeComponent.Value { get { return Value; } }

    solnerex.core.attributes.IAttribute<T> IAttributeComponent<T>.Attribute
    {
        get
        {
            return Attribute;
        }
    }

    solnerex.core.attributes.IAttribute IAttributeComponent.Attribute
    {
        get
        {
            return Attribute;
        }
    }

    #endregion
}
