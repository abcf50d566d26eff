using System;

/// <summary>
/// A IAttribute identification key
/// 
/// This exists so a convenient inspector interface can be used 
/// instead of AttributeID (simple string drop down)
/// </summary>
[Serializable]
public class AttributeKey
{
    public int key;

    public AttributeKey(int key)
    {
        this.key = key;
    }

    /// <summary>
    /// Converting a null AttributeKey to int throws NullReferenceException.
    /// </summary>
    public static implicit operator int(AttributeKey key)
    {
        return key.key;
    }

    /// <summary>
    /// Each int conversion allocates a new AttributeKey.
    /// </summary>
    public static implicit operator AttributeKey(int key)
    {
        return new AttributeKey(key);
    }
}
