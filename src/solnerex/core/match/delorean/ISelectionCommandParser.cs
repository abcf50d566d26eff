using solnerex.core.commands;
using solnerex.core.match.selection.messages;

namespace solnerex.core.match.delorean
{
    /// <summary>
    /// Turns the server's selection messages into the game's selection commands: a selection
    /// asked of the player, and the end of one.
    /// </summary>
    public interface ISelectionCommandParser {
        Command GetCommand(SelectionMessage message);

        Command GetCommand(SelectionFinished message);
    }
}
