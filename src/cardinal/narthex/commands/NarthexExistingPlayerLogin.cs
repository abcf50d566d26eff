/*
 * Lets a returning player sign in with a username and password through a dialog, looping until
 * login succeeds, a reconnect fails, or the player leaves. The username, password and
 * clicked-button data share one composition that the dialog edits. Button 0 submits the
 * credentials. A failure with an inactive session triggers one reconnect, after which the dialog
 * reopens. Other failures show an error and reopen the dialog. Any other button sets Canceled so
 * the caller can ask its question again.
 */
using cardinal.narthex.data;
using cardinal.src.analytics;
using cardinal.src.dialogs;
using cardinal.src.foyer.commands;
using cardinal.src.login;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.session;
using System.Collections;
using UnityEngine;

namespace cardinal.narthex.commands
{
    public class NarthexExistingPlayerLogin : Command
    {
        readonly SessionProvider sessionProvider;
        readonly MonoBehaviour enableWhenIdle;
        private NarthexConnect connection;

        public bool Canceled { get; private set; }

        public NarthexExistingPlayerLogin(SessionProvider sessionProvider, NarthexConnect connection, MonoBehaviour enableWhenIdle)
        {
            this.connection = connection;
            this.sessionProvider = sessionProvider;
            this.enableWhenIdle = enableWhenIdle;
        }

        protected override IEnumerator execute()
        {
            var username = new LoginUsernameData();
            var password = new LoginPasswordData();
            var result = new DialogReturnData();
            var loginForm = new DataComposition(username, password, result);

            CardinalAnalytics.CustomEvent("Link_Choice", connection.Session);

            bool done = false;
            while (!done)
            {
                CardinalAnalytics.CustomEvent("loginTrackingEvent", "existingUserAuthenticationStarted", connection.Session);

                // Resetting to -1 before each showing means a dialog closed without pressing a
                // button counts as leaving, not as a repeat of the last submit.
                result.ClickedButtonIndex = -1;
                // enableWhenIdle is on only while the dialog waits for input.
                enableWhenIdle.enabled = true;
                yield return new ShowPanel((RectTransform)Finder.FindOrThrow<NarthexUIRoot>(),
                    Finder.FindOrThrow<CommonDialogs>().GetDialog("ExistingPlayerLogin"), loginForm);
                enableWhenIdle.enabled = false;

                if (result.ClickedButtonIndex == 0)
                {
                    CardinalAnalytics.CustomEvent("Link_Submit", connection.Session);

                    // allowReconnect resets with each submission, so one reconnect is allowed per
                    // submit.
                    bool allowReconnect = true;

                    while (!done && allowReconnect)
                    {
                        // The attempt assumes it ends both loops. The failure branches below set
                        // done back to false so the dialog reopens.
                        done = true;

                        var login = new WargBeamAuthenticate(connection.Session, username.GetValue(), password.GetValue(), connection.DeviceID);
                        while (login.MoveNext())
                        {
                            yield return login.Current;
                        }

                        ErrorInfo status = login.Status();
                        if (status.Succeeded)
                        {
                            sessionProvider.Initialize(connection.Session);
                        }
                        else if (allowReconnect && !connection.Session.Active)
                        {
                            //Communication failure. Session not active. Try reconnecting.
                            allowReconnect = false;
                            // This replaces the command's own connection field, so later attempts
                            // and analytics in this command use the reconnected one.
                            connection = connection.GetReconnect();
                            foreach (object step in connection)
                            {
                                yield return step;
                            }
                            if (connection.Status().Failed)
                            {
                                // When the reconnect fails, done stays true, so both loops end
                                // after the exit is started.
                                new ExitApplication(true).Execute();
                            }
                            else
                            {
                                done = false;
                            }
                            // allowReconnect is now false, so the inner loop stops. When the
                            // reconnect succeeded, done is false and the outer loop shows the
                            // dialog again.
                            continue;
                        }
                        else
                        {
                            //Failed to login (or status is communication failure with an active session).
                            done = false;
                            allowReconnect = false;
                            yield return new ShowError("login.authenticationError.title",
                                    LoginUtil.AuthErrorToMessage(login.Status()), login.Status());
                        }
                    }
                }
                else
                {
                    CardinalAnalytics.CustomEvent("Link_Exit", connection.Session);
                    Canceled = true;
                    done = true;
                }
            }
        }
    }
}
