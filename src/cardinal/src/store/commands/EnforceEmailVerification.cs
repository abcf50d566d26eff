/*
 * Asks the session to check email verification, then runs the spinner command every frame until a
 * verification result or a disconnect arrives. Verified holds the result and is false after a
 * disconnect.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using cardinal.src.store.messages.incoming;
using cardinal.src.store.messages.outgoing;
using cardinal.src.ui.commands;

namespace cardinal.src.store.commands
{
    public class EnforceEmailVerification : Command
    {
        public bool Verified { get; private set; }
        private bool waiting;

        protected override IEnumerator execute()
        {
            SessionProvider session = Finder.FindOrThrow<SessionProvider>();
            ShowSpinner show = new ShowSpinner(session.CancelDisconnect);

            session.PushEvent<CheckEmailVerification>();

            waiting = true;
            // Only the two handle methods clear waiting, so the command runs until one of them is
            // called.
            while (waiting)
            {
                show.Execute();
                yield return null;
            }
        }

        private void handle(SessionProvider.Disconnected evt)
        {
            waiting = false;
            Verified = false;
        }

        private void handle(EmailVerificationChecked evt)
        {
            waiting = false;
            Verified = evt.EmailVerified;
        }
    }
}
