/*
 * Creates an anonymous account for the device and, on success, initializes the session provider
 * with the connection's session. If creation fails while the session is still active, an error is
 * shown and the application exits. If the session has dropped, it reconnects and tries again,
 * repeating as long as each reconnect succeeds.
 */
using cardinal.login.authentication;
using cardinal.narthex.data;
using cardinal.src.analytics;
using cardinal.src.foyer.commands;
using cardinal.src.login;
using cardinal.src.login.legaldocs;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.session;
using System.Collections;
using UnityEngine;

namespace cardinal.narthex.commands
{
    public class NarthexNewPlayerLogin : Command
    {
        NarthexConnect connection;
        readonly SessionProvider sessionProvider;

        public NarthexNewPlayerLogin(SessionProvider sessionProvider, NarthexConnect connection)
        {
            this.sessionProvider = sessionProvider;
            this.connection = connection;
        }

        protected override IEnumerator execute()
        {
            bool done = false;
            while (!done)
            {
                CardinalAnalytics.CustomEvent("loginTrackingEvent", "newUserAuthenticationStarted", connection.Session);

                var login = new CreateAnonymousAccount(connection.Session, connection.DeviceID);
                yield return login;
                ErrorInfo status = login.Status();
                if (status.Succeeded)
                {
                    done = true;
                    sessionProvider.Initialize(connection.Session);
                }
                else if (connection.Session.Active)
                {
                    done = true;
                    // The error chain is not yielded, so the command finishes without waiting for
                    // the dialog.
                    new ShowError("login.authenticationError.title",
                        LoginUtil.AuthErrorToMessage(login.Status()), login.Status())
                        .Then(new ExitApplication(true))
                        .Execute();
                }
                else
                {
                    // There is no retry limit here. The loop stops only when a reconnect fails,
                    // and then it ends without showing an error.
                    connection = connection.GetReconnect();
                    yield return connection;
                    if (connection.Status().Failed)
                    {
                        done = true;
                    }
                }
            }
        }
    }
}
