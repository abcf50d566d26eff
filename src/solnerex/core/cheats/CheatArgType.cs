namespace solnerex.core.cheats
{
    /// <summary>
    /// The kind of value a cheat argument takes.
    /// </summary>
    public enum CheatArgType
    {
        Int,
        Float,
        String
    }
}
