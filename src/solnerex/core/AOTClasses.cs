using System.ComponentModel;
using System.IO.Compression;

namespace solnerex.core
{
    /// <summary>
    /// These fields are never read; they only construct the converters, so warning 169 (unused
    /// field) is silenced.
    /// </summary>
    internal static class AOTClasses
    {
#pragma warning disable 169
        static private Int64Converter _Int64Converter = new Int64Converter();
        static private UInt32Converter _UInt32Conveter = new UInt32Converter();
        static private SingleConverter _SingleConverter = new SingleConverter();
        static private DoubleConverter _DoubleConverter = new DoubleConverter();
#pragma warning restore 169

    }
}
