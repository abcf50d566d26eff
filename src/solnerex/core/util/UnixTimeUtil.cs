using System;

namespace solnerex.core.util
{
    public static class UnixTimeUtil
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC; a local time is converted to UTC first.
        /// </summary>
        public static long ToUnixTimeMilliseconds(DateTime time)
        {
            return (long)(time.ToUniversalTime() - Epoch).TotalMilliseconds;
        }

        /// <summary>
        /// The UTC time that many milliseconds after 1970-01-01 UTC.
        /// </summary>
        public static DateTime DateTimeFromMilliseconds(long milliseconds)
        {
            return Epoch.AddMilliseconds(milliseconds);
        }
    }
}
