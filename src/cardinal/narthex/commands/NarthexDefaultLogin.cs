/*
 * Tries a silent device authentication first. If the reply carries authentication, it is stored on
 * the session and the session provider is initialized. If the request succeeds without
 * authentication, control passes to NarthexFirstLogin so the player can choose a new or existing
 * account. A failed request shows an error and exits.
 */
using cardinal.src.analytics;
using cardinal.src.foyer.commands;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using solnerex.core.wargServer.authentication;
using System.Collections;
using UnityEngine;

namespace cardinal.narthex.commands
{
    public class NarthexDefaultLogin : Command
    {
        readonly NarthexConnect connection;
        readonly SessionProvider sessionProvider;
        readonly MonoBehaviour enableWhenIdle;

        public NarthexDefaultLogin(SessionProvider sessionProvider, NarthexConnect connection, MonoBehaviour enableWhenIdle)
        {
            this.sessionProvider = sessionProvider;
            this.connection = connection;
            this.enableWhenIdle = enableWhenIdle;
        }

        protected override IEnumerator execute()
        {
            IAuthCommand auth = new AuthenticateDevice(connection.Session, connection.DeviceID);
            yield return auth;

            if (auth.Status().Failed)
            {
                // Unlike the command-line login, this error chain is not yielded, so this command
                // ends without waiting for it.
                new ShowError("login.authenticationError.title",
                        "login.authError", auth.Status())
                        .Then(new ExitApplication(true))
                        .Execute();
                yield break;
            }

            if (auth.Authentication != null)
            {
                connection.Session.Authentication = new AuthenticationResult(auth.Authentication);
                sessionProvider.Initialize(connection.Session);
                CardinalAnalytics.CustomEvent("loginTrackingEvent", "autoAuthSucceeded", null);
            }
            else
            {
                // enableWhenIdle is passed on so the first-login dialogs can enable it while they
                // wait for input.
                yield return new NarthexFirstLogin(sessionProvider, connection, enableWhenIdle);
            }
        }
    }
}
