// Stand-in replacing the JsonFx library's Token<T>: one token with its kind and its property name or value.
using System;
using System.Globalization;

namespace JsonFx.Serialization
{
    public struct Token<T>
    {
        public readonly T TokenType;
        public readonly DataName Name;
        public readonly object Value;

        public Token(T tokenType)
            : this(tokenType, new DataName(), null)
        {
        }

        public Token(T tokenType, DataName name)
            : this(tokenType, name, null)
        {
        }

        public Token(T tokenType, object value)
            : this(tokenType, new DataName(), value)
        {
        }

        private Token(T tokenType, DataName name, object value)
        {
            this.TokenType = tokenType;
            this.Name = name;
            this.Value = value;
        }

        public string ValueAsString()
        {
            return Convert.ToString(this.Value, CultureInfo.InvariantCulture);
        }
    }
}
