using System;

namespace cardinal.src.prefabs
{
    /// <summary>
    /// A string wrapped as a struct, so it can serve as prefab lookup metadata (which must be a
    /// struct). Two values are equal when their strings are.
    /// </summary>
    [Serializable]
    public struct StringStruct
    {
        public string Value;

        public StringStruct(string value)
        {
            Value = value;
        }

        public static explicit operator StringStruct(string value)
        {
            return new StringStruct(value);
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
