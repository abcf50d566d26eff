using System;

namespace solnerex.core.match.sequence
{
    /// <summary>
    /// Marks the constructor that builds a sequence command for the server sequences of the given
    /// name; the constructor takes the sequence's ID, name and child commands.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor, Inherited = false, AllowMultiple = true)]
    public class SequenceCommandConstructorAttribute : Attribute
    {
        public SequenceCommandConstructorAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
