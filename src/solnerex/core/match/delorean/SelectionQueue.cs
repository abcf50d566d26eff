using solnerex.core.commands;
using solnerex.core.match.messages;
using solnerex.core.match.selection.messages;
using solnerex.core.match.sequence.messages;

namespace solnerex.core.match.delorean
{
    /// <summary>
    /// The true timeline of a match: it takes each message as it arrives, ahead of the animations.
    /// A game state configures the selection model; a selection asked or finished runs the
    /// parser's command at once. It blocks while such a command runs.
    /// </summary>
    public class SelectionQueue : IDeloreanExecutionQueue
    {
        private readonly TrueTimelineMatchData model;
        private readonly CommandExecutor executor;
        private readonly ISelectionCommandParser parser;
        private Command running;

        public SelectionQueue(TrueTimelineMatchData model, CommandExecutor executor, ISelectionCommandParser parser)
        {
            this.model = model;
            this.executor = executor;
            this.parser = parser;
        }

        public bool Blocking
        {
            get { return running != null && !running.Completed; }
        }

        public void Enqueue(IGameMessage message)
        {
            ErrorInfo error;
            Enqueue(message, out error);
            if (error.Exception != null)
                throw error.Exception;
        }

        /// <summary>
        /// Messages inside a sequence are taken out of it; other messages are let by.
        /// </summary>
        public void Enqueue(IGameMessage message, out ErrorInfo error)
        {
            error = default(ErrorInfo);
            while (message is SequenceMessage)
                message = ((SequenceMessage)message).Msg;

            if (message is SerializedGameState)
                model.Configure((SerializedGameState)message);
            else if (message is SelectionMessage)
                run(parser.GetCommand((SelectionMessage)message));
            else if (message is SelectionFinished)
                run(parser.GetCommand((SelectionFinished)message));
        }

        private void run(Command command)
        {
            running = command;
            executor.Execute(command);
        }
    }
}
