/*
 * Factory that builds a SequenceCommand from an ID, name, attributes and command list. Create also
 * takes a root flag, which Generic lacks.
 */
using System.Collections.Generic;
using solnerex.core.attributes;
using solnerex.core.commands;

namespace solnerex.core.match.sequence.commands
{
    public interface ISequenceToCommandFactory {
        SequenceCommand Create(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence, bool isRoot);
        SequenceCommand Generic(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence);
    }
}
