namespace solnerex.core.commands
{
    /// <summary>
    /// Runs commands one at a time in enqueue order.
    /// </summary>
    public interface ICommandQueue
    {
        void Enqueue(Command command);
    }
}
