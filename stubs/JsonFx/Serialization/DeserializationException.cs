// Stand-in replacing the JsonFx library's DeserializationException: input that could not be read, with its place.
using System;

namespace JsonFx.Serialization
{
    public class DeserializationException : Exception
    {
        public readonly int Index;
        public readonly int Line;
        public readonly int Column;

        public DeserializationException(string message, int index, int line, int column, Exception innerException)
            : base(message, innerException)
        {
            this.Index = index;
            this.Line = line;
            this.Column = column;
        }
    }
}
