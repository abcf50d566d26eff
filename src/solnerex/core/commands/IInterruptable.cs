namespace solnerex.core.commands
{
    /// <summary>
    /// A command that can be stopped before it ends.
    /// </summary>
    public interface IInterruptable
    {
        void Interrupt();
    }
}
