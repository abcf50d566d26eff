using System.Collections.Generic;

namespace solnerex.core.match.sequence.commands
{
    /// <summary>
    /// A command's text and those of its children, as a tree.
    /// </summary>
    public class CommandLogging
    {
        public string Output;

        public List<CommandLogging> Children;
    }
}
