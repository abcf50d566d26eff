/*
 * Factory that turns an arbitrary message object into a Command.
 */
using solnerex.core.commands;

namespace solnerex.core.match.sequence.commands
{
    public interface IMessageToCommandFactory {
        Command Create(object message);
    }
}
