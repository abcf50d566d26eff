/*
 * Property attribute that names an enum type and the string and integer standing for no value, by
 * default "NONE" and -1.
 */
using System;
using UnityEngine;

namespace solnerex.core.util
{
    public class NullableEnum : PropertyAttribute
    {
        public NullableEnum(Type enumType, string nullValueString = "NONE", int nullValueInt = -1)
        {
            EnumType = enumType;
            NullValueString = nullValueString;
            NullValueInt = nullValueInt;
        }

        public readonly Type EnumType;
        public readonly string NullValueString;
        public readonly int NullValueInt;
    }
}
