using System;

public static class EnumUtil
{
    /// <summary>
    /// The enum member of that name (any case, or its number), else the unset value (Type)-1.
    /// </summary>
    public static object ParseEnumOrUnsetObject(Type enumType, string name)
    {
        object value;
        return Enum.TryParse(enumType, name, true, out value) ? value : Enum.ToObject(enumType, -1);
    }
}
