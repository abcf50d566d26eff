namespace solnerex.core.commands
{
    /// <summary>
    /// Told by InterruptableCommand when the command it wraps is interrupted.
    /// </summary>
    public interface IReceivesInterrupt
    {
        void Interrupted();
    }
}
