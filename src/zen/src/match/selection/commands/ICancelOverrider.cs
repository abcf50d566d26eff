namespace zen.src.match.selection.commands
{
    /// <summary>
    /// Marks a selection command that handles cancelling itself, so the prompt's own cancel stays
    /// out of the way while it runs.
    /// </summary>
    public interface ICancelOverrider
    {
    }
}
