using System;

namespace solnerex.core.match.commands
{
    /// <summary>
    /// Marks the constructor that builds a command from the one game message it takes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor, Inherited = false, AllowMultiple = false)]
    public class MessageCommandConstructorAttribute : Attribute
    {
    }
}
