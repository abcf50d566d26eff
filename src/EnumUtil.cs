using System;
using System.Collections.Generic;
using System.Linq;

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

    /// <summary>
    /// All members of the enum, in order of their values.
    /// </summary>
    public static T[] Values<T>() where T : struct
    {
        return (T[])Enum.GetValues(typeof(T));
    }

    /// <summary>
    /// The numbers of all members of the enum.
    /// </summary>
    public static IEnumerable<int> IntValues<T>() where T : struct
    {
        return Values<T>().Select(v => IntValue(v));
    }

    public static int IntValue<T>(T value) where T : struct
    {
        return Convert.ToInt32(value);
    }

    public static string GetName<T>(T value) where T : struct
    {
        return value.ToString();
    }

    /// <summary>
    /// The name of the member with that number, else null.
    /// </summary>
    public static string GetName<T>(int value) where T : struct
    {
        return Enum.GetName(typeof(T), value);
    }

    /// <summary>
    /// The member of that name (any case); throws when there is none.
    /// </summary>
    public static T Parse<T>(string name) where T : struct
    {
        return (T)Enum.Parse(typeof(T), name, true);
    }

    public static bool TryParse<T>(string name, out T value) where T : struct
    {
        return Enum.TryParse(name, true, out value);
    }

    public static T ParseOrDefault<T>(string name, T defaultValue) where T : struct
    {
        T value;
        return TryParse(name, out value) ? value : defaultValue;
    }

    /// <summary>
    /// The member with that number; false when the enum defines none.
    /// </summary>
    public static bool TryFromInt<T>(int number, out T value) where T : struct
    {
        if (Enum.IsDefined(typeof(T), number))
        {
            value = (T)Enum.ToObject(typeof(T), number);
            return true;
        }
        value = default(T);
        return false;
    }

    /// <summary>
    /// "enum.{full type name}.{member name}", the key of the member's text in the localization tables.
    /// </summary>
    public static string GetLocalizationKey<T>(T value) where T : struct
    {
        return "enum." + typeof(T).FullName + "." + value;
    }

    public static string LocalizeValue<T>(this T value) where T : struct
    {
        return L.LT(GetLocalizationKey(value));
    }
}
