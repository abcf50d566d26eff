/*
 * Dialog command run as an enumerator that exposes its start, its completion and the dialog state,
 * with Close to end it.
 */
using solnerex.core.commands;
using cardinal.src.dialogs;

namespace cardinal.src.ui.commands {
    public interface IShowDialog : System.Collections.IEnumerator {
        bool Completed { get; }
        bool Started { get; }
        DialogState State { get; }
        void Close();
    }
}
