using System.Collections;

namespace solnerex.core.commands
{
    /// <summary>
    /// A command that reports, once run, whether it succeeded.
    /// </summary>
    public interface IFailable : IEnumerator
    {
        ErrorInfo Status();

        bool Completed { get; }
    }
}
