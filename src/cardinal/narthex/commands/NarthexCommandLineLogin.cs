/*
 * Logs in with a token passed on the command line. A missing or invalid token becomes an error
 * status without contacting the server; otherwise a command-line authentication runs, with each of
 * its steps forwarded. On success the session provider is initialized with the connection's
 * session and an analytics event is sent. On any failure an error dialog is awaited and the
 * application exit follows it.
 */
using cardinal.src.analytics;
using cardinal.src.foyer.commands;
using cardinal.src.login;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using System.Collections;

namespace cardinal.narthex.commands
{
    public class NarthexCommandLineLogin : Command
    {
        readonly SessionProvider sessionProvider;
        readonly NarthexConnect connection;
        readonly CommandLineArgs commandLine;

        public NarthexCommandLineLogin(SessionProvider sessionProvider, NarthexConnect connection, CommandLineArgs commandLine)
        {
            this.sessionProvider = sessionProvider;
            this.connection = connection;
            this.commandLine = commandLine;
        }

        protected override IEnumerator execute()
        {
            ErrorInfo loginStatus;
            if (!commandLine.CommandLineContainsToken)
            {
                loginStatus = (ErrorInfo)1400000;
            }
            else if (!commandLine.HasValidToken)
            {
                loginStatus = (ErrorInfo)1400001;
            }
            else
            {
                var login = new CommandLineAuth(connection.Session, commandLine.Token, connection.DeviceID);
                // Forwarding each step lets the caller's coroutine drive the authentication to
                // completion.
                foreach (var step in login)
                {
                    yield return step;
                }
                loginStatus = login.Status();
                // The token is invalidated after the single attempt regardless of whether it
                // succeeded.
                commandLine.InvalidateToken();
            }

            if (loginStatus.Succeeded)
            {
                sessionProvider.Initialize(connection.Session);
                CardinalAnalytics.CustomEvent("loginTrackingEvent", "autoAuthSucceeded", null);
            }
            else
            {
                yield return new ShowError("login.authenticationError.title",
                    LoginUtil.AuthErrorToMessage(loginStatus), loginStatus)
                    .Then(new ExitApplication(true))
                    .Execute();
            }
        }
    }
}
