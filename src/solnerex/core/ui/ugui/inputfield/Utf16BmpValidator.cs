namespace solnerex.core.ui.ugui.inputfield
{
    /// <summary>
    /// Lets through only characters of the Basic Multilingual Plane: a UTF-16 surrogate (half of a
    /// character outside that plane) is refused.
    /// </summary>
    public static class Utf16BmpValidator
    {
        public static bool IsValidChar(char c)
        {
            return !char.IsSurrogate(c);
        }
    }
}
