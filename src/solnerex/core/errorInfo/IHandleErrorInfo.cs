namespace solnerex.core.errorInfo
{
    /// <summary>
    /// Reacts to the error status of a failed command.
    /// </summary>
    public interface IHandleErrorInfo
    {
        void Handle(ErrorInfo error);
    }
}
