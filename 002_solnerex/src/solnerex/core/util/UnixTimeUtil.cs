using System;

namespace solnerex.core.util
{
    /// <summary>
    /// Milliseconds since 1970-01-01 UTC, the form times take on the wire.
    /// </summary>
    public static class UnixTimeUtil
    {
        /// <summary>
        /// A UTC time counts as UTC; a local or unspecified one as local time.
        /// </summary>
        public static long ToUnixTimeMilliseconds(DateTime dateTime)
        {
            return new DateTimeOffset(dateTime).ToUnixTimeMilliseconds();
        }

        public static DateTime DateTimeFromMilliseconds(long milliseconds)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).UtcDateTime;
        }
    }
}
