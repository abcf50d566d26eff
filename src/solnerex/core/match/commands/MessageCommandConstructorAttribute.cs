using System;

namespace solnerex.core.match.commands
{
    /// <summary>
    /// Marks the constructor that builds a command from the one game message it takes. Where two
    /// constructors take the same message, the one marked IsOverride is taken.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor, Inherited = false, AllowMultiple = false)]
    public class MessageCommandConstructorAttribute : Attribute
    {
        public bool IsOverride { get; set; }
    }
}
