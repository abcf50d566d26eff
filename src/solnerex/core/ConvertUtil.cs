using System;

namespace solnerex.core
{
    public static class ConvertUtil
    {
        /// <summary>
        /// True when the text reads as a GUID.
        /// </summary>
        public static bool IsGuid(string text)
        {
            Guid guid;
            return Guid.TryParse(text, out guid);
        }
    }
}
