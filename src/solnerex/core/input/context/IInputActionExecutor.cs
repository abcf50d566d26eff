namespace solnerex.core.input.context
{
    /// <summary>
    /// Runs the actions registered for an input id.
    /// </summary>
    public interface IInputActionExecutor
    {
        void ExecuteInput(string inputId);
    }
}
